/*
 * Builds and runs SQL for one table through a DataAccessObject, with each subclass naming the
 * table and key column and supplying an empty item whose fields map to columns. Reads join
 * StartFilter and FiltroAtual into the WHERE clause, add OrderBy, and copy rows into fresh items
 * field by field. Writes turn an item's fields into INSERT, UPDATE or DELETE statements whose key
 * is always compared as a number. Item holds the record a page works on and is replaced by
 * callers.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using COMPONENTS.Data;

namespace PROJETO.DataProviders
{
	public enum FormPositioningEnum
	{
		First,
		Current
	}

	public abstract class GeneralDataProvider
	{
		public DataAccessObject Dao;
		public string TableName;
		public string KeyField;
		public string TextField;
		public string StartFilter = "";
		public string FiltroAtual = "";
		public string OrderBy = "";
		public GeneralDataProviderItem Item;

		protected GeneralDataProvider(DataAccessObject Dao, string TableName, string KeyField)
		{
			this.Dao = Dao;
			this.TableName = TableName;
			this.KeyField = KeyField;
			// This runs before a subclass constructor body, so CreateItem must not depend on
			// fields the subclass sets there, such as TextField.
			Item = CreateItem();
		}

		public abstract GeneralDataProviderItem CreateItem();

		private string Where()
		{
			// Blank filters are dropped and kept ones parenthesised, so StartFilter "a=1" with
			// FiltroAtual "b=2 OR c=3" gives " WHERE (a=1) AND (b=2 OR c=3)" and the OR stays
			// inside its group.
			string[] Filters = new[] { StartFilter, FiltroAtual }.Where(f => !String.IsNullOrWhiteSpace(f)).Select(f => "(" + f + ")").ToArray();
			return Filters.Length == 0 ? "" : " WHERE " + String.Join(" AND ", Filters);
		}

		private string Select()
		{
			return "SELECT * FROM " + Dao.PoeColAspas(TableName) + Where() + (String.IsNullOrWhiteSpace(OrderBy) ? "" : " ORDER BY " + OrderBy);
		}

		private string SqlValue(Field ItemField)
		{
			return Dao.ToSql(ItemField.Type == FieldType.Date ? ItemField.GetFormattedValue(Dao.DateFormat) : ItemField.GetFormattedValue(), ItemField.Type, true);
		}

		public string KeyFilter(object Key)
		{
			return Dao.PoeColAspas(KeyField) + " = " + Dao.ToSql(Convert.ToString(Key), FieldType.Number, true);
		}

		private GeneralDataProviderItem LoadItem(DataRow Row)
		{
			GeneralDataProviderItem Loaded = CreateItem();
			foreach (Field ItemField in Loaded.Fields.Values)
				ItemField.SetValue(Row[ItemField.Name]);
			return Loaded;
		}

		public DataTable SelectItems(int PageIndex, int PageSize, out int Count)
		{
			// Count uses the same filters without ORDER BY or paging; the offset is cast to long
			// so PageIndex times PageSize cannot overflow, e.g. page 2 of size 10 gives LIMIT 20,
			// 10.
			Count = Convert.ToInt32(Dao.ExecuteQuery("SELECT COUNT(*) FROM " + Dao.PoeColAspas(TableName) + Where()).Rows[0][0]);
			return Dao.ExecuteQuery(Select() + " LIMIT " + (long)PageIndex * PageSize + ", " + PageSize);
		}

		public DataTable SelectAllItems()
		{
			return Dao.ExecuteQuery(Select());
		}

		public GeneralDataProviderItem SelectItem(int PageNumber, FormPositioningEnum Position)
		{
			// PageNumber is a zero-based row offset used only for Current; First always reads row
			// 0, and no row gives null.
			DataTable Table = Dao.ExecuteQuery(Select() + " LIMIT " + (Position == FormPositioningEnum.First ? 0 : PageNumber) + ", 1");
			return Table.Rows.Count == 0 ? null : LoadItem(Table.Rows[0]);
		}

		public GeneralDataProviderItem SelectItem(Hashtable Keys)
		{
			DataTable Table = Dao.ExecuteQuery("SELECT * FROM " + Dao.PoeColAspas(TableName) + " WHERE " + KeyFilter(Keys[Item.GetFieldAliasByFieldName(KeyField)]));
			return Table.Rows.Count == 0 ? null : LoadItem(Table.Rows[0]);
		}

		public void InsertItem(GeneralDataProviderItem NewItem)
		{
			Field[] Stored = NewItem.Fields.Values.Where(f => f.GetValue() != null).ToArray();
			long Id = Dao.ExecuteNonQuery("INSERT INTO " + Dao.PoeColAspas(TableName) + " (" + String.Join(", ", Stored.Select(f => Dao.PoeColAspas(f.Name))) + ") VALUES (" + String.Join(", ", Stored.Select(SqlValue)) + ")");
			// The value ExecuteNonQuery returns is taken as the new key only when the item was
			// inserted without one; null fields were left out of the column list above.
			if (NewItem.Fields[KeyField].GetValue() == null)
				NewItem.Fields[KeyField].SetValue(Id);
		}

		public void UpdateItem(GeneralDataProviderItem ChangedItem)
		{
			Dao.ExecuteNonQuery("UPDATE " + Dao.PoeColAspas(TableName) + " SET " + String.Join(", ", ChangedItem.Fields.Values.Select(f => Dao.PoeColAspas(f.Name) + " = " + SqlValue(f))) + " WHERE " + KeyFilter(ChangedItem.Fields[KeyField].GetValue()));
		}

		public void DeleteItem(GeneralDataProviderItem DeletedItem)
		{
			Dao.ExecuteNonQuery("DELETE FROM " + Dao.PoeColAspas(TableName) + " WHERE " + KeyFilter(DeletedItem.Fields[KeyField].GetValue()));
		}
	}
}
