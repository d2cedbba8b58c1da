/*
 * Binds the distrito table, keyed by id, to the shared data provider; nome is the column combo
 * boxes show, filter and sort on.
 */
using COMPONENTS.Data;
using PROJETO.DataProviders;
using PROJETO.EntityClasses;

namespace PROJETO.DataClasses
{
	public class DistritoDataProvider : GeneralDataProvider
	{
		public DistritoDataProvider(DataAccessObject Dao) : base(Dao, "distrito", "id")
		{
			TextField = "nome";
		}

		public override GeneralDataProviderItem CreateItem()
		{
			return new DistritoItem();
		}
	}
}
