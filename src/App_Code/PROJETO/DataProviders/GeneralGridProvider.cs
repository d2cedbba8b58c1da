/*
 * Runs grid edits against the database: the new values are kept in GridData while
 * LoadItemFromGridControl builds the item from the page, and the base class stores it and collects
 * errors. Select and delete work from the key values alone.
 */
using System.Collections;
using PROJETO.DataPages;

namespace PROJETO.DataProviders
{
	public class GeneralGridProvider : GeneralProvider
	{
		public Hashtable GridData;

		public GeneralGridProvider(GeneralDataProvider DataProvider) : base(DataProvider)
		{
		}

		public void SelectItem(GeneralDataPage Page, string GridId, Hashtable Keys)
		{
			DataProvider.Item = DataProvider.SelectItem(Keys);
		}

		public void InsertItem(GeneralDataPage Page, string GridId, Hashtable NewValues)
		{
			GridData = NewValues;
			InsertLoadedItem(() => Page.LoadItemFromGridControl(true, GridId));
		}

		public void UpdateItem(GeneralDataPage Page, string GridId, Hashtable NewValues, Hashtable OldValues)
		{
			GridData = NewValues;
			UpdateLoadedItem(OldValues, () => Page.LoadItemFromGridControl(true, GridId));
		}

		public void DeleteItem(GeneralDataPage Page, string GridId, Hashtable Values, Hashtable OldValues)
		{
			DeleteStoredItem(OldValues);
		}
	}
}
