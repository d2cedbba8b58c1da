/*
 * Wires the avisos page: its own DataProvider stays null, MainProvider's becomes the page's, and a
 * separate distrito provider shares the page's Dao.
 */
using PROJETO.DataClasses;
using PROJETO.DataPages;
using PROJETO.DataSources;

namespace PROJETO.DataProviders
{
	public class PrvAvisosPageProvider : GeneralProvider
	{
		public GeneralDataProvider CBDistritoProvider;

		public PrvAvisosPageProvider(GeneralDataPage BasePage) : base(null)
		{
			MainProvider = new AvisosProvider(BasePage);
			BasePage.DataProvider = MainProvider.DataProvider;
			CBDistritoProvider = new DistritoDataProvider(BasePage.Dao);
		}
	}
}
