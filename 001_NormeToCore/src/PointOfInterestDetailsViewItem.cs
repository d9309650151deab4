using System;
using System.Windows.Input;

namespace NormeTo.Core
{
	public class PointOfInterestDetailsViewItem: ViewItem
	{
		string title;
		string detail;
		bool hasInfo;
		PointOfInterestType type;
		ICommand command;

		public PointOfInterestDetailsViewItem ()
		{
		}

		public PointOfInterestDetailsViewItem(string title, string detail)
		{
			Title = title;
			Detail = detail;
			HasInfo = false;
		}

		public PointOfInterestDetailsViewItem(string title, string detail, PointOfInterestType type, ICommand command)
		{
			Title = title;
			Detail = detail;
			Type = type;
			Command = command;
			HasInfo = true;
		}

		public string Title {
			get { return title; }
			set { title = value; }
		}

		public string Detail {
			get { return detail; }
			set { detail = value; }
		}

		public bool HasInfo {
			get { return hasInfo; }
			set { hasInfo = value; }
		}

		public PointOfInterestType Type {
			get { return type; }
			set { type = value; }
		}

		public ICommand Command {
			get { return command; }
			set { command = value; }
		}
	}
}
