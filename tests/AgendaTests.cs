/*
 * Drives the agenda list page of a running site over HTTP and checks both its HTML and the eventos
 * table. Each test object gets a random marker that prefixes the event names it creates, so
 * assertions find only its own rows and Dispose deletes just those afterwards. The grid tests
 * cover paging, sorting, insert, update, delete, a row button and CSV export. The calendar tests
 * cover the scheduler's view and its insert, update and delete.
 */
using System;
using System.Linq;
using Xunit;

namespace Secretaria.Tests
{
	public class AgendaTests : IDisposable
	{
		private const string Agenda = "Secretaria/Paginas/ListaAgendaPage.aspx";
		private Site Site = new Site();
		/// <summary>
		/// "T" plus eight hex digits of a new GUID, for example T3fa9c01b.
		/// </summary>
		private string Marker = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public void Dispose()
		{
			Site.Sql("DELETE FROM eventos WHERE Evento LIKE @p0 OR Objetivo = @p1", Marker + "%", Marker);
		}

		private long AddEvent(int Days, string Name)
		{
			// Site.Sql returns the new row's id for an INSERT, so callers get the event's id.
			return (long)Site.Sql("INSERT INTO eventos (Data, Evento, Objetivo) VALUES (@p0, @p1, 'objetivo')", DateTime.Today.AddDays(Days), Marker + Name);
		}

		private static string Date(int Days)
		{
			return DateTime.Today.AddDays(Days).ToString("dd/MM/yyyy");
		}

		/// <summary>
		/// Adds one event yesterday, one today, nine tomorrow and one in two days, so today and the
		/// nine fillers sort before later among the coming events.
		/// </summary>
		private void AddPastTodayAndLater()
		{
			AddEvent(-1, "past");
			AddEvent(0, "today");
			for (int i = 0; i < 9; i++)
				AddEvent(1, "filler");
			AddEvent(2, "later");
		}

		[Fact]
		public void GridListsComingEventsByDatePageByPageAndSortsByHeader()
		{
			AddPastTodayAndLater();
			Site.Get(Agenda);
			Assert.Contains(">" + Marker + "today<", Site.Html);
			// Today and the nine fillers push later off the first page; past is filtered out, and
			// no page-size combo is rendered.
			Assert.DoesNotContain(">" + Marker + "later<", Site.Html);
			Assert.DoesNotContain(">" + Marker + "past<", Site.Html);
			Assert.DoesNotContain("PageSizeComboBox", Site.Html);
			Site.Post("Grid1", "Page$Next");
			Assert.Contains(">" + Marker + "later<", Site.Html);
			// Two sorts on Data reverse the order, so later comes before the fillers and today
			// drops off the page.
			Site.Post("Grid1", "Sort$Data");
			Site.Post("Grid1", "Sort$Data");
			Assert.True(Site.Html.IndexOf(">" + Marker + "later<") < Site.Html.IndexOf(">" + Marker + "filler<"));
			Assert.DoesNotContain(">" + Marker + "today<", Site.Html);
		}

		[Fact]
		public void GridInsertsAnEventAndRefusesOneWithoutDataOrEvento()
		{
			Site.Get(Agenda);
			Site.Post("Grid1", "InitInsert");
			// Posting only the objective must give both required-field messages and write no row.
			Site.Post("Grid1", "PerformInsert$-1", "Grid1$ins$GridColumn3", Marker);
			Assert.Contains("Data não pode ser vazio!", Site.Html);
			Assert.Contains("Evento não pode ser vazio!", Site.Html);
			Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM eventos WHERE Objetivo = @p0", Marker));
			Site.Post("Grid1", "PerformInsert$-1", "Grid1$ins$GridColumn1$dateInput", Date(0), "Grid1$ins$GridColumn2", Marker + "new", "Grid1$ins$GridColumn3", Marker, "Grid1$ins$GridColumn4", "jovens");
			Assert.Equal("jovens", Site.Sql("SELECT Publico FROM eventos WHERE Evento = @p0 AND Data = @p1 AND Objetivo = @p2", Marker + "new", DateTime.Today, Marker));
			Assert.Contains(">" + Marker + "new<", Site.Html);
		}

		[Fact]
		public void GridUpdatesAnEditedEvent()
		{
			long Id = AddEvent(0, "old");
			Site.Get(Agenda);
			// RowArgument gives, for example, "Edit$3"; the part after $ is the row index used in
			// field names such as Grid1$r3$GridColumn2.
			string Row = Site.RowArgument(Marker + "old", "Edit").Split('$')[1];
			Site.Post("Grid1", "Edit$" + Row);
			Site.Post("Grid1", "Update$" + Row, "Grid1$r" + Row + "$GridColumn2", Marker + "changed", "Grid1$r" + Row + "$GridColumn1$dateInput", Date(3));
			Assert.Equal(Marker + "changed", Site.Sql("SELECT Evento FROM eventos WHERE id = @p0 AND Data = @p1", Id, DateTime.Today.AddDays(3)));
			Assert.Contains(">" + Marker + "changed<", Site.Html);
		}

		[Fact]
		public void GridDeletesAnEvent()
		{
			long Id = AddEvent(0, "gone");
			Site.Get(Agenda);
			Site.Post("Grid1", Site.RowArgument(Marker + "gone", "Delete"));
			Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM eventos WHERE id = @p0", Id));
			Assert.DoesNotContain(">" + Marker + "gone<", Site.Html);
		}

		[Fact]
		public void GridButtonOpensTheEventsAgendaPage()
		{
			long Id = AddEvent(0, "open");
			Site.Get(Agenda);
			Site.Post("Grid1", Site.RowArgument(Marker + "open", "GridColumn5"));
			Assert.Contains("NavigateBrowser('/Secretaria/Paginas/AgendaPage.aspx?ParamId=" + Id + "');", Site.Html);
		}

		[Fact]
		public void GridExportsEveryComingEventToCsv()
		{
			AddPastTodayAndLater();
			Site.Get(Agenda);
			Site.Post("Grid1", "ExportToCsv");
			Assert.Equal("text/csv", Site.Response.Content.Headers.ContentType.MediaType);
			string[] Lines = Site.Html.Replace("\r", "").Split('\n');
			Assert.StartsWith("Data,Evento,Objetivo", Lines[0]);
			Assert.Contains(Date(2) + "," + Marker + "later,objetivo,", Lines);
			// All nine fillers appear, so the export holds every coming event and not just the
			// page shown.
			Assert.Equal(9, Lines.Count(l => l.Contains(Marker + "filler")));
			Assert.DoesNotContain(Marker + "past", Site.Html);
		}

		[Fact]
		public void CalendarShowsEveryEventAsAnAppointment()
		{
			// An event thirty days back still shows, so the calendar does not apply the grid's
			// date filter.
			long Id = AddEvent(-30, "past");
			Site.Get(Agenda);
			Assert.Contains("name=\"Scheduler1$Subject$" + Id + "\" value=\"" + Marker + "past\"", Site.Html);
			Assert.Contains("name=\"Scheduler1$Description$" + Id + "\" value=\"objetivo\"", Site.Html);
			Assert.Contains("name=\"Scheduler1$Start$" + Id + "\" value=\"" + Date(-30) + "\"", Site.Html);
		}

		[Fact]
		public void CalendarAddsChangesAndDeletesAppointments()
		{
			Site.Get(Agenda);
			// New appointments are posted under field names with an empty id suffix.
			Site.Post("Scheduler1", "Insert", "Scheduler1$Subject$", Marker + "appt", "Scheduler1$Description$", "reunião", "Scheduler1$Start$", Date(1));
			long Id = Convert.ToInt64(Site.Sql("SELECT id FROM eventos WHERE Evento = @p0 AND Objetivo = 'reunião' AND Data = @p1", Marker + "appt", DateTime.Today.AddDays(1)));
			Assert.Contains(">" + Marker + "appt<", Site.Html);
			Site.Post("Scheduler1", "Update$" + Id, "Scheduler1$Subject$" + Id, Marker + "moved", "Scheduler1$Start$" + Id, Date(-2));
			Assert.Equal(Marker + "moved", Site.Sql("SELECT Evento FROM eventos WHERE id = @p0 AND Data = @p1 AND Objetivo = 'reunião'", Id, DateTime.Today.AddDays(-2)));
			Assert.Contains("value=\"" + Marker + "moved\"", Site.Html);
			Site.Post("Scheduler1", "Delete$" + Id);
			Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM eventos WHERE id = @p0", Id));
			Assert.DoesNotContain(Marker + "moved", Site.Html);
		}
	}
}
