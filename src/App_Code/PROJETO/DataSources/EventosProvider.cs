/*
 * Gives a page a GeneralProvider over the eventos table, using that page's Dao.
 */
using PROJETO.DataClasses;
using PROJETO.DataPages;
using PROJETO.DataProviders;

namespace PROJETO.DataSources
{
	public class EventosProvider : GeneralProvider
	{
		public EventosProvider(GeneralDataPage BasePage) : base(new EventosDataProvider(BasePage.Dao))
		{
		}
	}
}
