/*
 * Holds a plain set of string properties for an add-in, its host application, raw text and a
 * user's credentials, with no logic.
 */
namespace BrivaVia.Vt.Client.Common.Api
{
	public class HtmlApi
	{
		public string AddInName { get; set; }
		public string AddInPublisher { get; set; }
		public string AddInVersion { get; set; }
		public string ApplicationName { get; set; }
		public string ApplicationVersion { get; set; }
		public string RawText { get; set; }
		public string UserName { get; set; }
		public string UserPassword { get; set; }

	}
}
