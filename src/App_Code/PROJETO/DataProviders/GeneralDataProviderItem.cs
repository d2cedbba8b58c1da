/*
 * Holds one record as Field objects keyed by field name, the names that must be filled, and the
 * validation errors found, which GeneralErrorList stores as key and message pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COMPONENTS.Data;

namespace PROJETO.DataProviders
{
	public class GeneralErrorList : List<KeyValuePair<string, string>>
	{
		public void Add(string Key, string Message)
		{
			Add(new KeyValuePair<string, string>(Key, Message));
		}

		public void Add(GeneralErrorList Errors)
		{
			AddRange(Errors);
		}
	}

	public class GeneralDataProviderItem
	{
		public Dictionary<string, Field> Fields = new Dictionary<string, Field>();
		public List<string> RequiredFields = new List<string>();
		public GeneralErrorList Errors = new GeneralErrorList();

		public Field this[string Alias]
		{
			get
			{
				return Fields[Alias];
			}
		}

		protected void AddField(Field NewField, bool Required)
		{
			// A second field with the same name makes Dictionary.Add throw.
			Fields.Add(NewField.Name, NewField);
			if (Required)
				RequiredFields.Add(NewField.Name);
		}

		public void SetFieldValue(Field ItemField, object Value)
		{
			SetFieldValue(ItemField, Value, true);
		}

		public void SetFieldValue(Field ItemField, object Value, bool Trim)
		{
			ItemField.SetValue(Trim && Value is string ? ((string)Value).Trim() : Value);
		}

		public string GetFieldAliasByFieldName(string Name)
		{
			// AddField keys each field by its own name, so this gives Name back when such a field
			// exists and an empty string otherwise.
			return Fields.Where(f => f.Value.Name == Name).Select(f => f.Key).FirstOrDefault() ?? "";
		}
	}
}
