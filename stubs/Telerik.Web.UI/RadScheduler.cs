// Stand-in for Telerik's RadScheduler (Telerik.Web.UI): plain HTML table of appointments and ordinary postbacks; not Telerik's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	public class Appointment
	{
		public object ID { get; set; }

		public string Subject { get; set; }

		public string Description { get; set; }

		public DateTime Start { get; set; }

		public DateTime End { get; set; }
	}

	/// <summary>
	/// Unlike Telerik's insert, update and delete event arguments, these in the stub have no Cancel
	/// property, so a handler cannot stop the operation.
	/// </summary>
	public class AppointmentInsertEventArgs : EventArgs
	{
		public AppointmentInsertEventArgs(Appointment appointment)
		{
			Appointment = appointment;
		}

		public Appointment Appointment { get; private set; }
	}

	public class AppointmentUpdateEventArgs : EventArgs
	{
		public AppointmentUpdateEventArgs(Appointment appointment, Appointment modifiedAppointment)
		{
			Appointment = appointment;
			ModifiedAppointment = modifiedAppointment;
		}

		public Appointment Appointment { get; private set; }

		public Appointment ModifiedAppointment { get; private set; }
	}

	public class AppointmentDeleteEventArgs : EventArgs
	{
		public AppointmentDeleteEventArgs(Appointment appointment)
		{
			Appointment = appointment;
		}

		public Appointment Appointment { get; private set; }
	}

	public class RadScheduler : WebControl, IPostBackEventHandler
	{
		const string DateFormat = "dd/MM/yyyy";
		List<Appointment> appointments = new List<Appointment>();

		public object DataSource { get; set; }

		public string DataKeyField { get; set; }

		public string DataSubjectField { get; set; }

		public string DataDescriptionField { get; set; }

		public string DataStartField { get; set; }

		public string DataEndField { get; set; }

		public event EventHandler<AppointmentInsertEventArgs> AppointmentInsert;

		public event EventHandler<AppointmentUpdateEventArgs> AppointmentUpdate;

		public event EventHandler<AppointmentDeleteEventArgs> AppointmentDelete;

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// The stub reads the rows from DataSource during PreRender without any DataBind call,
			// whereas Telerik's scheduler binds its appointments through DataBind.
			appointments = RadGrid.GetRows(DataSource).Cast<object>().Select(row => new Appointment
			{
				ID = DataBinder.Eval(row, DataKeyField),
				Subject = Convert.ToString(DataBinder.Eval(row, DataSubjectField)),
				Description = Convert.ToString(DataBinder.Eval(row, DataDescriptionField)),
				Start = Convert.ToDateTime(DataBinder.Eval(row, DataStartField)),
				End = Convert.ToDateTime(DataBinder.Eval(row, DataEndField))
			}).OrderBy(a => a.Start).ToList();
			ViewState["Appointments"] = appointments.SelectMany(a => new[] { Convert.ToString(a.ID, CultureInfo.InvariantCulture), a.Subject, a.Description, a.Start.Ticks.ToString(CultureInfo.InvariantCulture), a.End.Ticks.ToString(CultureInfo.InvariantCulture) }).ToArray();
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
			string[] parts = eventArgument.Split(new[] { '$' }, 2);
			string id = parts.Length > 1 ? parts[1] : "";
			string[] stored = (string[])ViewState["Appointments"] ?? new string[0];
			Appointment original = null;
			for (int i = 0; i < stored.Length; i += 5)
			{
				if (stored[i] == id)
				{
					original = new Appointment { ID = stored[i], Subject = stored[i + 1], Description = stored[i + 2], Start = new DateTime(long.Parse(stored[i + 3], CultureInfo.InvariantCulture)), End = new DateTime(long.Parse(stored[i + 4], CultureInfo.InvariantCulture)) };
				}
			}
			switch (parts[0])
			{
				case "Insert":
					AppointmentInsert?.Invoke(this, new AppointmentInsertEventArgs(PostedAppointment("", null)));
					break;
				case "Update":
					AppointmentUpdate?.Invoke(this, new AppointmentUpdateEventArgs(original, PostedAppointment(id, original.ID)));
					break;
				case "Delete":
					AppointmentDelete?.Invoke(this, new AppointmentDeleteEventArgs(original));
					break;
			}
		}

		Appointment PostedAppointment(string suffix, object id)
		{
			// Only a day/month/year date is read from the form, and it is used for both Start and
			// End, unlike Telerik's edit form, which posts separate start and end times.
			DateTime date = DateTime.ParseExact(Posted("Start", suffix).Trim(), DateFormat, CultureInfo.InvariantCulture);
			return new Appointment { ID = id, Subject = Posted("Subject", suffix), Description = Posted("Description", suffix), Start = date, End = date };
		}

		string Posted(string field, string suffix)
		{
			return Page.Request.Form[UniqueID + "$" + field + "$" + suffix] ?? "";
		}

		/// <summary>
		/// The stub renders a plain table of text inputs and postback links rather than Telerik's
		/// calendar views.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			AddAttributesToRender(writer);
			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			foreach (string header in new[] { "Data", "Assunto", "Descrição", "" })
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				writer.WriteEncodedText(header);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
			foreach (Appointment appointment in appointments)
			{
				string id = Convert.ToString(appointment.ID, CultureInfo.InvariantCulture);
				RenderInputs(writer, id, appointment.Start.ToString(DateFormat, CultureInfo.InvariantCulture), appointment.Subject, appointment.Description);
				RenderLink(writer, "Update$" + id, "Salvar");
				writer.Write(" ");
				RenderLink(writer, "Delete$" + id, "Excluir");
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			RenderInputs(writer, "", "", "", "");
			RenderLink(writer, "Insert", "Adicionar");
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		void RenderInputs(HtmlTextWriter writer, string id, string start, string subject, string description)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			RenderInput(writer, "Start", id, start);
			RenderInput(writer, "Subject", id, subject);
			RenderInput(writer, "Description", id, description);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
		}

		void RenderInput(HtmlTextWriter writer, string field, string id, string value)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$" + field + "$" + id);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, value);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		void RenderLink(HtmlTextWriter writer, string argument, string text)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument, true));
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			writer.WriteEncodedText(text);
			writer.RenderEndTag();
		}
	}
}
