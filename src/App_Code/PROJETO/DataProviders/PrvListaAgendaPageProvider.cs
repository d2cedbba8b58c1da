/*
 * Wires the agenda page: its own DataProvider stays null, MainProvider's eventos provider becomes
 * the page's, and the grid and scheduler each get their own eventos provider on the same Dao, so
 * their filters, ordering and current Item stay separate.
 */
using PROJETO.DataClasses;
using PROJETO.DataPages;
using PROJETO.DataSources;

namespace PROJETO.DataProviders
{
	public class PrvListaAgendaPageProvider : GeneralProvider
	{
		public GeneralGridProvider ListaAgendaPage_Grid1Provider;
		public GeneralSchedulerProvider PrvListaAgenda_Scheduler1SchedulerProvider;

		public PrvListaAgendaPageProvider(GeneralDataPage BasePage) : base(null)
		{
			MainProvider = new EventosProvider(BasePage);
			BasePage.DataProvider = MainProvider.DataProvider;
			ListaAgendaPage_Grid1Provider = new GeneralGridProvider(new EventosDataProvider(BasePage.Dao));
			PrvListaAgenda_Scheduler1SchedulerProvider = new GeneralSchedulerProvider(new EventosDataProvider(BasePage.Dao));
		}
	}
}
