/*
 * Sits between pages and a GeneralDataProvider. Insert, update and delete clear PageErrors, build
 * or fetch the item, and hand it to Store, which runs the write only when the item has no errors;
 * existing errors, or the message of an exception the write throws, end up in PageErrors, so null
 * afterwards means the write ran. FillCombo loads a RadComboBox from a provider, filtered by a
 * typed prefix and ordered by its text column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using COMPONENTS.Data;
using Telerik.Web.UI;

namespace PROJETO.DataProviders
{
	public class GeneralProvider
	{
		public GeneralDataProvider DataProvider;
		public GeneralProvider MainProvider;
		public Dictionary<string, object> AliasVariables = new Dictionary<string, object>();
		public GeneralErrorList PageErrors;
		public event Action<GeneralProvider, GeneralDataProviderItem> SetRelationFields;

		public GeneralProvider(GeneralDataProvider DataProvider)
		{
			this.DataProvider = DataProvider;
		}

		public GeneralDataProviderItem GetDataProviderItem()
		{
			return DataProvider.CreateItem();
		}

		public GeneralDataProviderItem GetDataProviderItem(GeneralDataProvider Provider)
		{
			return Provider.CreateItem();
		}

		public void Validate(GeneralDataProviderItem Item)
		{
			Item.Errors.Clear();
			// Only a null value counts as missing; e.g. a required Data left null adds one error
			// keyed Data.
			foreach (string Alias in Item.RequiredFields.Where(a => Item[a].GetValue() == null))
				Item.Errors.Add(Alias, Alias + " não pode ser vazio!");
		}

		public void InitializeAlias(GeneralDataProviderItem Item)
		{
			// The dictionary is replaced, not merged, and each key gets Field appended, so Data
			// becomes DataField.
			AliasVariables = Item.Fields.ToDictionary(f => f.Key + "Field", f => f.Value.GetValue());
		}

		public void RaiseSetRelationFields(GeneralProvider Provider, GeneralDataProviderItem Item)
		{
			if (SetRelationFields != null)
				SetRelationFields(Provider, Item);
		}

		protected void Store(GeneralDataProviderItem Item, Action<GeneralDataProviderItem> Operation)
		{
			if (Item.Errors.Count == 0)
			{
				try
				{
					Operation(Item);
					return;
				}
				catch (Exception ex)
				{
					Item.Errors.Add("Error", ex.Message);
				}
			}
			PageErrors = Item.Errors;
		}

		protected void InsertLoadedItem(Func<GeneralDataProviderItem> LoadItem)
		{
			PageErrors = null;
			DataProvider.Item = GetDataProviderItem();
			Store(LoadItem(), DataProvider.InsertItem);
		}

		protected void UpdateLoadedItem(Hashtable OldValues, Func<GeneralDataProviderItem> LoadItem)
		{
			PageErrors = null;
			// If no stored row matches OldValues, Item is null when LoadItem runs.
			DataProvider.Item = DataProvider.SelectItem(OldValues);
			Store(LoadItem(), DataProvider.UpdateItem);
		}

		protected void DeleteStoredItem(Hashtable OldValues)
		{
			PageErrors = null;
			Store(DataProvider.SelectItem(OldValues), DataProvider.DeleteItem);
		}

		public GeneralDataProviderItem GetComboItem(GeneralDataProvider Provider, string Value)
		{
			return Provider.SelectItem(new Hashtable { { Provider.KeyField, Value } });
		}

		public string GetItemText(GeneralDataProvider Provider, GeneralDataProviderItem Item)
		{
			return Item[Provider.TextField].GetFormattedValue();
		}

		public object GetItemValue(GeneralDataProvider Provider, GeneralDataProviderItem Item)
		{
			return Item[Provider.KeyField].GetValue();
		}

		public bool FillCombo(GeneralDataProvider Provider, RadComboBox Combo, int NumberOfItems, string Text, bool AllowFilter)
		{
			// Text is a prefix match, e.g. "Cen" gives a LIKE on "Cen%"; the filter and ordering
			// stay set on the provider for its later queries.
			Provider.FiltroAtual = AllowFilter && !String.IsNullOrEmpty(Text) ? Provider.Dao.PoeColAspas(Provider.TextField) + " LIKE " + Provider.Dao.ToSql(Text + "%", FieldType.Text, true) : "";
			Provider.OrderBy = Provider.Dao.PoeColAspas(Provider.TextField);
			// The first NumberOfItems rows are skipped, so passing the count already in the combo
			// appends only the rows after them, all the rest at once.
			foreach (DataRow Row in Provider.SelectAllItems().Rows.Cast<DataRow>().Skip(NumberOfItems))
				Combo.Items.Add(new RadComboBoxItem(Row[Provider.TextField].ToString(), Row[Provider.KeyField].ToString()));
			return true;
		}
	}
}
