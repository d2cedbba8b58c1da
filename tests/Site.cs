/*
 * Acts like a browser for the tests: it keeps cookies, does not follow redirects, and replays
 * ASP.NET postbacks by rebuilding each form from the last page's HTML. Sql runs parameterized
 * commands directly against the test database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using MySqlConnector;

namespace Secretaria.Tests
{
	public class Site
	{
		public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
		public static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
		/// <summary>
		/// Redirects are not followed so tests can read the Location header, and the cookie
		/// container keeps the session across requests.
		/// </summary>
		private HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
		private string PageUrl;
		public HttpResponseMessage Response;
		public string Html;

		public string Get(string Path, bool WithReferrer = true)
		{
			PageUrl = Url + Path;
			HttpRequestMessage Request = new HttpRequestMessage(HttpMethod.Get, PageUrl);
			if (WithReferrer)
				Request.Headers.Referrer = new Uri(Url + "Secretaria/Paginas/ListaAgendaPage.aspx");
			return Send(Request);
		}

		/// <summary>
		/// Fields are name and value pairs that override what was read from the page. A null value
		/// removes the field, for example to send a box as unchecked.
		/// </summary>
		public string Post(string Target, string Argument, params string[] Fields)
		{
			Dictionary<string, string> Form = new Dictionary<string, string>();
			foreach (Match Input in Regex.Matches(Html, "<input [^>]*>"))
			{
				string Type = Attribute(Input.Value, "type"), Name = Attribute(Input.Value, "name");
				// Only hidden and text inputs and checked checkboxes are sent, as a browser would
				// send them; a checkbox without a value sends "on".
				if (Name != null && (Type == "hidden" || Type == "text" || Type == "checkbox" && Input.Value.Contains("checked")))
					Form[Name] = Attribute(Input.Value, "value") ?? "on";
			}
			// Disabled selects are skipped. The regex needs name as the first attribute, and a
			// select with no selected option sends an empty value.
			foreach (Match Select in Regex.Matches(Html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
				if (!Select.Value.Contains("disabled"))
					Form[Select.Groups[1].Value] = Attribute(Regex.Match(Select.Groups[2].Value, "<option [^>]*selected[^>]*>").Value, "value") ?? "";
			foreach (Match Area in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
				Form[Area.Groups[1].Value] = HttpUtility.HtmlDecode(Area.Groups[2].Value);
			Form["__EVENTTARGET"] = Target;
			Form["__EVENTARGUMENT"] = Argument;
			for (int i = 0; i < Fields.Length; i += 2)
			{
				if (Fields[i + 1] == null)
					Form.Remove(Fields[i]);
				else
					Form[Fields[i]] = Fields[i + 1];
			}
			HttpRequestMessage Request = new HttpRequestMessage(HttpMethod.Post, PageUrl) { Content = new FormUrlEncodedContent(Form) };
			Request.Headers.Referrer = new Uri(PageUrl);
			return Send(Request);
		}

		public string RowArgument(string Marker, string Command)
		{
			string Row = Regex.Matches(Html, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(r => r.Value.Contains(">" + Marker + "<")).Value;
			// Returns the command with its row number, for example "Delete$4", from the first
			// table row containing the marker.
			return Regex.Match(Row, Command + @"\$-?\d+").Value;
		}

		private string Send(HttpRequestMessage Request)
		{
			Response = Client.SendAsync(Request).Result;
			Html = Response.Content.ReadAsStringAsync().Result;
			return Html;
		}

		private static string Attribute(string Tag, string Name)
		{
			Match Value = Regex.Match(Tag, " " + Name + "=\"([^\"]*)\"");
			return Value.Success ? HttpUtility.HtmlDecode(Value.Groups[1].Value) : null;
		}

		public static object Sql(string Command, params object[] Values)
		{
			using (MySqlConnection Connection = new MySqlConnection("Server=127.0.0.1;Database=bradator_welvilix;User ID=secretaria;Password=secretaria;SslMode=None"))
			using (MySqlCommand Query = new MySqlCommand(Command, Connection))
			{
				Connection.Open();
				for (int i = 0; i < Values.Length; i++)
					Query.Parameters.AddWithValue("@p" + i, Values[i]);
				object Result = Query.ExecuteScalar();
				// An INSERT returns the new id; otherwise the first cell from ExecuteScalar is
				// returned, for example a COUNT.
				return Query.LastInsertedId > 0 ? Query.LastInsertedId : Result;
			}
		}
	}
}
