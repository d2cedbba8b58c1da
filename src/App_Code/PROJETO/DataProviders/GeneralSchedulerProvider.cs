using System.Collections;
using PROJETO.DataPages;
using Telerik.Web.UI;

namespace PROJETO.DataProviders
{
	public class GeneralSchedulerProvider : GeneralProvider
	{
		public Appointment SchedulerData;

		public GeneralSchedulerProvider(GeneralDataPage BasePage, GeneralDataProvider DataProvider) : base(BasePage, DataProvider)
		{
		}

		public void InsertItem(GeneralDataPage Page, string SchedulerId, Appointment NewAppointment)
		{
			PageErrors = null;
			SchedulerData = NewAppointment;
			DataProvider.Item = GetDataProviderItem();
			Store(Page.LoadItemFromSchedulerControl(true, SchedulerId), DataProvider.InsertItem);
		}

		public void UpdateItem(GeneralDataPage Page, string SchedulerId, Appointment ModifiedAppointment, Hashtable OldValues)
		{
			PageErrors = null;
			SchedulerData = ModifiedAppointment;
			DataProvider.Item = DataProvider.SelectItem(OldValues);
			Store(Page.LoadItemFromSchedulerControl(true, SchedulerId), DataProvider.UpdateItem);
		}

		public void DeleteItem(GeneralDataPage Page, string SchedulerId, Appointment DeletedAppointment, Hashtable OldValues)
		{
			PageErrors = null;
			Store(DataProvider.SelectItem(OldValues), DataProvider.DeleteItem);
		}
	}
}
