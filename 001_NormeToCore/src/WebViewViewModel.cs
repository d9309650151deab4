/*
 * Holds a title, a URL and optional content for a web view, copied once from an Input object
 * through Init.
 */
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
	public class WebViewViewModel : NMViewModel
	{
		public class Input
		{
			public Input() { }
			/// <summary>
			/// Content defaults to null, so callers may pass only a title and a URL.
			/// </summary>
			public Input(string title, string url, string content = null)
			{
				Title = title;
				Url = url;
				Content = content;
			}

			public string Title { get; private set; }

			public string Url { get; private set; }

			public string Content { get; private set; }
		}

		public WebViewViewModel() { }

		/// <summary>
		/// Init is the only way to set these three properties, so they stay null until it is
		/// called; a null input throws.
		/// </summary>
		public void Init(Input input)
		{
			Url = input.Url;
			Title = input.Title;
			Content = input.Content;
		}

		private string _url;

		public string Url
		{
			get { return _url; }
			private set { _url = value; }
		}

		private string _content;

		public string Content
		{
			get { return _content; }
			private set { _content = value; }
		}


		private string _title;

		public string Title
		{
			get { return _title; }
			private set { _title = value; }
		}
	}
}
