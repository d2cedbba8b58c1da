/*
 * Gives a page a GeneralProvider over the avisos table, using that page's Dao.
 */
using PROJETO.DataClasses;
using PROJETO.DataPages;
using PROJETO.DataProviders;

namespace PROJETO.DataSources
{
	public class AvisosProvider : GeneralProvider
	{
		public AvisosProvider(GeneralDataPage BasePage) : base(new AvisosDataProvider(BasePage.Dao))
		{
		}
	}
}
