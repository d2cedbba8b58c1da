/*
 * Maps a distrito row to its numeric id and text nome, neither required.
 */
using COMPONENTS.Data;
using PROJETO.DataProviders;

namespace PROJETO.EntityClasses
{
	public class DistritoItem : GeneralDataProviderItem
	{
		public DistritoItem()
		{
			AddField(new Field("id", FieldType.Number), false);
			AddField(new Field("nome", FieldType.Text), false);
		}
	}
}
