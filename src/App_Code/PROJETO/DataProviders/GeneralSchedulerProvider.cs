/*
 * Runs scheduler appointment edits the same way as the grid provider: the appointment is kept in
 * SchedulerData while LoadItemFromSchedulerControl builds the item, and the base class stores it.
 * Delete uses only OldValues to find the row.
 */
using System.Collections;
using PROJETO.DataPages;
using Telerik.Web.UI;

namespace PROJETO.DataProviders
{
	public class GeneralSchedulerProvider : GeneralProvider
	{
		public Appointment SchedulerData;

		public GeneralSchedulerProvider(GeneralDataProvider DataProvider) : base(DataProvider)
		{
		}

		public void InsertItem(GeneralDataPage Page, string SchedulerId, Appointment NewAppointment)
		{
			SchedulerData = NewAppointment;
			InsertLoadedItem(() => Page.LoadItemFromSchedulerControl(true, SchedulerId));
		}

		public void UpdateItem(GeneralDataPage Page, string SchedulerId, Appointment ModifiedAppointment, Hashtable OldValues)
		{
			SchedulerData = ModifiedAppointment;
			UpdateLoadedItem(OldValues, () => Page.LoadItemFromSchedulerControl(true, SchedulerId));
		}

		public void DeleteItem(GeneralDataPage Page, string SchedulerId, Appointment DeletedAppointment, Hashtable OldValues)
		{
			DeleteStoredItem(OldValues);
		}
	}
}
