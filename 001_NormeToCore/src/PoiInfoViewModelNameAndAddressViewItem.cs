/*
 * Holds a point of interest's name, address, distance text, logo bytes, closing-time text and type
 * for display. Name and Address setters raise no notification, while the other setters do, so only
 * those properties update bound views after a change.
 */
using System.Runtime.CompilerServices;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public class PoiInfoViewModelNameAndAddressViewItem : ViewItem
	{
		string name;
		string address;
		string distance;
		byte[] logo;
		string closesIn;
		PointOfInterestType poiType;

		public string Name {
			get { return name; }
			set {
				name = value;
			}
		}

		public string Address {
			get { return address; }
			set {
				address = value;
			}
		}

		public string Distance {
			get { return distance; }
			set {
				distance = value;
				RaisePropertyChanged(() => Distance);
			}
		}

		public byte[] Logo {
			get { return logo; }
			set {
				logo = value;
				RaisePropertyChanged(() => Logo);
				// HasLogo is computed from logo and has no setter, so it needs its own
				// notification whenever Logo changes; a null logo makes it false.
				RaisePropertyChanged(() => HasLogo);
			}
		}

		public bool HasLogo {
			get { return logo != null; }
		}


		public string ClosesIn {
			get { return closesIn; }
			set {
				closesIn = value;
				RaisePropertyChanged(() => ClosesIn);
			}
		}

 
		public PointOfInterestType PoiType {
			get { return poiType; }
			set {
				poiType = value;
				RaisePropertyChanged(() => PoiType);
			}
		}

	

		public PoiInfoViewModelNameAndAddressViewItem ()
		{
			
		}

	}
}
