using System.Collections;
using PROJETO.DataPages;

namespace PROJETO.DataProviders
{
	public class GeneralGridProvider : GeneralProvider
	{
		public Hashtable GridData;

		public GeneralGridProvider(GeneralDataPage BasePage, GeneralDataProvider DataProvider) : base(BasePage, DataProvider)
		{
		}

		public void SelectItem(GeneralDataPage Page, string GridId, Hashtable Keys)
		{
			DataProvider.Item = DataProvider.SelectItem(Keys);
		}

		public void InsertItem(GeneralDataPage Page, string GridId, Hashtable NewValues)
		{
			PageErrors = null;
			GridData = NewValues;
			DataProvider.Item = GetDataProviderItem();
			Store(Page.LoadItemFromGridControl(true, GridId), DataProvider.InsertItem);
		}

		public void UpdateItem(GeneralDataPage Page, string GridId, Hashtable NewValues, Hashtable OldValues)
		{
			PageErrors = null;
			GridData = NewValues;
			DataProvider.Item = DataProvider.SelectItem(OldValues);
			Store(Page.LoadItemFromGridControl(true, GridId), DataProvider.UpdateItem);
		}

		public void DeleteItem(GeneralDataPage Page, string GridId, Hashtable Values, Hashtable OldValues)
		{
			PageErrors = null;
			Store(DataProvider.SelectItem(OldValues), DataProvider.DeleteItem);
		}
	}
}
