/*
 * Maps an avisos row to five fields; only Data is required, and it is a DateField given the
 * dd/MM/yyyy pattern.
 */
using COMPONENTS.Data;
using PROJETO.DataProviders;

namespace PROJETO.EntityClasses
{
	public class AvisosItem : GeneralDataProviderItem
	{
		public AvisosItem()
		{
			AddField(new Field("codAviso", FieldType.Number), false);
			AddField(new Field("Distrito", FieldType.Number), false);
			AddField(new DateField("Data", "dd/MM/yyyy", null), true);
			AddField(new Field("conteudo", FieldType.Text), false);
			AddField(new Field("avisos", FieldType.Text), false);
		}
	}
}
