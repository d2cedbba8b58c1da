/*
 * Maps an eventos row to twelve fields; Data and Evento are required and so checked by
 * GeneralProvider.Validate. Data is a DateField with the dd/MM/yyyy pattern, id, Distrito, Mes,
 * Ano and Numero are numbers, and the rest are text.
 */
using COMPONENTS.Data;
using PROJETO.DataProviders;

namespace PROJETO.EntityClasses
{
	public class EventosItem : GeneralDataProviderItem
	{
		public EventosItem()
		{
			AddField(new Field("id", FieldType.Number), false);
			AddField(new DateField("Data", "dd/MM/yyyy", null), true);
			AddField(new Field("Horario", FieldType.Text), false);
			AddField(new Field("Evento", FieldType.Text), true);
			AddField(new Field("Local", FieldType.Text), false);
			AddField(new Field("Distrito", FieldType.Number), false);
			AddField(new Field("Mes", FieldType.Number), false);
			AddField(new Field("Ano", FieldType.Number), false);
			AddField(new Field("Objetivo", FieldType.Text), false);
			AddField(new Field("Publico", FieldType.Text), false);
			AddField(new Field("Numero", FieldType.Number), false);
			AddField(new Field("Funcao", FieldType.Text), false);
		}
	}
}
