using System;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;
using MvvmCross.Platform;
using System.Windows.Input;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class PointOfInterestDetailHeaderViewItem : ViewItem
	{
		string title;
		public string Title
		{
			get
			{
				return this.title; 
			}
			set 
			{
				this.title = value;
			}
		}

		public string Subtitle
		{
			get
			{
				string subtitle = TypeString;
				if (!string.IsNullOrEmpty (Distance))
					subtitle = subtitle + " • " + Distance;
				if (!string.IsNullOrEmpty (ClosesIn))
					subtitle = subtitle + " • " + ClosesIn;
				return subtitle;
			}
		}

		string distance;
		public string Distance
		{
			get
			{
				return this.distance; 
			}
			set 
			{
				this.distance = value;
			}
		}

		string closesIn;
		public string ClosesIn
		{
			get
			{
				return this.closesIn; 
			}
			set 
			{
				this.closesIn = value;
			}
		}

		byte [] logo;
		public byte [] Logo
		{
			get
			{
				return this.logo; 
			}
			set 
			{
				this.logo = value;
			}
		}

		public string TypeString {
			get {
				switch (Type) {
					case PointOfInterestType.DRAVAVANCashBranch:
						return NMResources.GetString ("pointofinterestmap_details_subtitle_CashBranch");
					case PointOfInterestType.CashPoint:
						return NMResources.GetString ("pointofinterestmap_details_subtitle_CashPoint");
					default :
						return NMResources.GetString ("pointofinterestmap_details_subtitle_DRAVAVANBank");
				}
			}
		}

		public string Description {
			get {
        if (Type == PointOfInterestType.DRAVAVANCashBranch)
				    return NMResources.GetString ("pointofinterestmap_details_cashBranch_Description");
				return null;
			}
		}

		PointOfInterestType type;
		public PointOfInterestType Type {
			get {
				return this.type;
			}
			set {
				this.type = value;
			}
		}

		ICommand closeCommand;
		public ICommand CloseCommand {
			get {
				return this.closeCommand;
			}
			set {
				this.closeCommand = value;
			}
		}



	}
}
