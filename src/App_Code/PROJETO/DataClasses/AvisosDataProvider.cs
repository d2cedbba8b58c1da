/*
 * Binds the avisos table, keyed by codAviso, to the shared data provider, which builds an
 * AvisosItem for each loaded row.
 */
using COMPONENTS.Data;
using PROJETO.DataProviders;
using PROJETO.EntityClasses;

namespace PROJETO.DataClasses
{
	public class AvisosDataProvider : GeneralDataProvider
	{
		public AvisosDataProvider(DataAccessObject Dao) : base(Dao, "avisos", "codAviso")
		{
		}

		public override GeneralDataProviderItem CreateItem()
		{
			return new AvisosItem();
		}
	}
}
