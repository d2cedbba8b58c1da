/*
 * Binds the eventos table, keyed by id, to the shared data provider, which builds an EventosItem
 * for every row it loads.
 */
using COMPONENTS.Data;
using PROJETO.DataProviders;
using PROJETO.EntityClasses;

namespace PROJETO.DataClasses
{
	public class EventosDataProvider : GeneralDataProvider
	{
		public EventosDataProvider(DataAccessObject Dao) : base(Dao, "eventos", "id")
		{
		}

		public override GeneralDataProviderItem CreateItem()
		{
			return new EventosItem();
		}
	}
}
