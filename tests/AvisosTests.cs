/*
 * Tests the notice form page against a running site and the avisos and distrito tables. Each test
 * prefixes notice content and district names with a marker, and Dispose deletes those rows
 * afterwards. Each test also uses a random day from the year 2100 on, so the notices it adds are
 * unlikely to share a date with other rows.
 */
using System;
using System.Web;
using Xunit;

namespace Secretaria.Tests
{
	public class AvisosTests : IDisposable
	{
		private const string Avisos = "Secretaria/Paginas/AvisosPage.aspx";
		private Site Site = new Site();
		private string Marker = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
		/// <summary>
		/// Falls between 0 and 29999 days after 1 January 2100. The taken-date test depends on no
		/// other notice having this date.
		/// </summary>
		private DateTime Day = new DateTime(2100, 1, 1).AddDays(new Random().Next(30000));

		public void Dispose()
		{
			Site.Sql("DELETE FROM avisos WHERE conteudo LIKE @p0", Marker + "%");
			Site.Sql("DELETE FROM distrito WHERE nome LIKE @p0", Marker + "%");
		}

		private long AddNotice(DateTime Date, object Distrito)
		{
			return (long)Site.Sql("INSERT INTO avisos (Data, conteudo, Distrito) VALUES (@p0, @p1, @p2)", Date, Marker + " aviso", Distrito);
		}

		[Fact]
		public void OpensTheNoticeOfTheCodeOrAnEmptyFormAndNeedsAReferrer()
		{
			long District = (long)Site.Sql("INSERT INTO distrito (nome) VALUES (@p0)", Marker + "Centro");
			long Id = AddNotice(Day, District);
			Site.Get(Avisos + "?ParamCodAviso=" + Id);
			Assert.Contains("value=\"" + Day.ToString("dd/MM/yyyy") + "\"", Site.Html);
			Assert.Contains(">" + Marker + " aviso</textarea>", Site.Html);
			Assert.Contains("<option value=\"" + District + "\" selected=\"selected\">" + Marker + "Centro</option>", Site.Html);
			// The code followed by " OR 1=1" must show no notice.
			Site.Get(Avisos + "?ParamCodAviso=" + Id + "%20OR%201%3D1");
			Assert.DoesNotContain(Marker + " aviso", Site.Html);
			// Without a Referer header the page redirects to the agenda list.
			Site.Get(Avisos + "?ParamCodAviso=" + Id, false);
			Assert.EndsWith("/Secretaria/Paginas/ListaAgendaPage.aspx", Site.Response.Headers.Location.ToString());
		}

		[Fact]
		public void SaveInsertsThenUpdatesTheNoticeAndRefusesAnEmptyDate()
		{
			Site.Get(Avisos);
			Site.Post("", "", "GEditor1", Marker, "Button18", "Salvar");
			Assert.Contains("Data não pode ser vazio!", HttpUtility.HtmlDecode(Site.Html));
			Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM avisos WHERE conteudo = @p0", Marker));
			// A quote, a backslash and a bracketed name in the content must be stored unchanged.
			Site.Post("", "", "DatePicker1$dateInput", Day.ToString("dd/MM/yyyy"), "GEditor1", Marker + " O'Brien \\ [Data]", "Button18", "Salvar");
			Assert.Contains("sweetAlert_SweetAlert1();", Site.Html);
			long Id = Convert.ToInt64(Site.Sql("SELECT codAviso FROM avisos WHERE conteudo = @p0 AND Data = @p1", Marker + " O'Brien \\ [Data]", Day));
			// The second save on the same page updates the row just inserted, so the marker count
			// stays at one.
			Site.Post("", "", "GEditor1", Marker + " novo", "Button18", "Salvar");
			Assert.Equal(Marker + " novo", Site.Sql("SELECT conteudo FROM avisos WHERE codAviso = @p0", Id));
			Assert.Equal(1L, Site.Sql("SELECT COUNT(*) FROM avisos WHERE conteudo LIKE @p0", Marker + "%"));
		}

		[Fact]
		public void SavingATakenDateIsRefusedWithItsAlert()
		{
			AddNotice(Day, null);
			Site.Get(Avisos);
			Site.Post("", "", "DatePicker1$dateInput", Day.ToString("dd/MM/yyyy"), "GEditor1", Marker + " outro", "Button18", "Salvar");
			Assert.Contains("alert('Data do aviso já cadastrada!');", Site.Html);
			Assert.DoesNotContain("sweetAlert_SweetAlert1();", Site.Html);
			// GROUP_CONCAT over that date returns only the first notice's content, so no second
			// row was written.
			Assert.Equal(Marker + " aviso", Site.Sql("SELECT GROUP_CONCAT(conteudo) FROM avisos WHERE Data = @p0", Day));
		}

		[Fact]
		public void RemoveDeletesTheNoticeAndGoesToTheList()
		{
			long Id = AddNotice(Day, null);
			Site.Get(Avisos + "?ParamCodAviso=" + Id);
			Site.Post("", "", "ButtonRemove", "Excluir");
			Assert.Equal(0L, Site.Sql("SELECT COUNT(*) FROM avisos WHERE codAviso = @p0", Id));
			Assert.Contains("NavigateBrowser('/Secretaria/Paginas/ListaAvisosPage.aspx');", Site.Html);
		}

		[Fact]
		public void DistrictComboListsDistrictsSavesTheChosenOneAndFollowsTheCheckbox()
		{
			long North = (long)Site.Sql("INSERT INTO distrito (nome) VALUES (@p0)", Marker + "Norte");
			long South = (long)Site.Sql("INSERT INTO distrito (nome) VALUES (@p0)", Marker + "Sul");
			Site.Get(Avisos);
			Assert.Contains("<option value=\"" + North + "\">" + Marker + "Norte</option>", Site.Html);
			// The district select starts disabled; checking RadCheckBox1 enables it, and posting
			// without that field unchecks it again. Only the first 80 characters are searched,
			// which covers the start of the select tag.
			Assert.Contains("disabled", Site.Html.Substring(Site.Html.IndexOf("<select")));
			Site.Post("RadCheckBox1", "", "RadCheckBox1", "on");
			Assert.DoesNotContain("disabled", Site.Html.Substring(Site.Html.IndexOf("<select"), 80));
			Site.Post("", "", "CBDistrito", South.ToString(), "DatePicker1$dateInput", Day.ToString("dd/MM/yyyy"), "GEditor1", Marker, "Button18", "Salvar");
			Assert.Equal((int)South, Site.Sql("SELECT Distrito FROM avisos WHERE conteudo = @p0", Marker));
			Site.Post("RadCheckBox1", "", "RadCheckBox1", null);
			Assert.Contains("disabled", Site.Html.Substring(Site.Html.IndexOf("<select"), 80));
		}
	}
}
