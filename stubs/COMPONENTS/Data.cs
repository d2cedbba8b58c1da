// Stand-in for the site generator's COMPONENTS.Data library: SQL for MariaDB run through MySqlConnector; not the generator's code.
using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace COMPONENTS.Data
{
	public enum FieldType
	{
		Text,
		Number,
		Date
	}

	public class Field
	{
		public string Name;
		public FieldType Type;
		protected object Value;

		public Field(string Name, FieldType Type)
		{
			this.Name = Name;
			this.Type = Type;
		}

		public object GetValue()
		{
			return Value;
		}

		public virtual void SetValue(object NewValue)
		{
			if (NewValue == null || NewValue == DBNull.Value || NewValue.ToString() == "")
				Value = null;
			else if (Type == FieldType.Number)
				Value = Convert.ToDecimal(NewValue, CultureInfo.CurrentCulture);
			else
				Value = NewValue.ToString();
		}

		public virtual string GetFormattedValue()
		{
			return Value == null ? "" : Convert.ToString(Value, CultureInfo.CurrentCulture);
		}

		public virtual string GetFormattedValue(string Format)
		{
			return Value == null ? "" : String.Format(CultureInfo.CurrentCulture, "{0:" + Format + "}", Value);
		}
	}

	public class DateField : Field
	{
		public string Format;

		public DateField(string Name, string Format, object Value) : base(Name, FieldType.Date)
		{
			this.Format = Format;
			SetValue(Value);
		}

		public override void SetValue(object NewValue)
		{
			if (NewValue is string && NewValue.ToString() != "")
				NewValue = DateTime.ParseExact(NewValue.ToString(), new[] { Format, "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
			Value = NewValue == null || NewValue == DBNull.Value || NewValue.ToString() == "" ? null : (object)Convert.ToDateTime(NewValue);
		}

		public override string GetFormattedValue()
		{
			return GetFormattedValue(Format);
		}
	}

	public class DataAccessObject
	{
		private string ConnectionString;

		public DataAccessObject(string ConnectionString)
		{
			this.ConnectionString = ConnectionString;
		}

		public string DateFormat
		{
			get
			{
				return "yyyy-MM-dd";
			}
		}

		public string PoeColAspas(string Name)
		{
			return "`" + Name.Trim('[', ']').Replace("`", "``") + "`";
		}

		public string ToSql(string Value, FieldType Type, bool AllowNull)
		{
			if (String.IsNullOrEmpty(Value))
				return AllowNull ? "NULL" : "''";
			switch (Type)
			{
				case FieldType.Number:
					return Decimal.Parse(Value, NumberStyles.Number, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
				case FieldType.Date:
					return "'" + DateTime.ParseExact(Value, DateFormat, CultureInfo.InvariantCulture).ToString(DateFormat) + "'";
				default:
					return "'" + Value.Replace("\\", "\\\\").Replace("'", "''") + "'";
			}
		}

		public string QuoteNames(string Sql)
		{
			return Regex.Replace(Sql, @"'(?:[^'\\]|\\.|'')*'|\[(\w+)\]", m => m.Groups[1].Success ? PoeColAspas(m.Groups[1].Value) : m.Value);
		}

		public DataTable ExecuteQuery(string Sql)
		{
			using (MySqlConnection Connection = new MySqlConnection(ConnectionString))
			using (MySqlDataAdapter Adapter = new MySqlDataAdapter(QuoteNames(Sql), Connection))
			{
				DataTable Table = new DataTable();
				Adapter.Fill(Table);
				return Table;
			}
		}

		public long ExecuteNonQuery(string Sql)
		{
			using (MySqlConnection Connection = new MySqlConnection(ConnectionString))
			using (MySqlCommand Command = new MySqlCommand(QuoteNames(Sql), Connection))
			{
				Connection.Open();
				Command.ExecuteNonQuery();
				return Command.LastInsertedId;
			}
		}
	}
}
