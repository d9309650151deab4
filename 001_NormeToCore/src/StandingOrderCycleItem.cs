/*
 * Lets the user pick a standing order cycle from the cycles that the current options offer.
 * Setting Options fetches the cycle list and falls back to a default cycle when the current one is
 * missing or no longer offered. Every selection path ends in the Cycle setter, which works out the
 * selected index again, so Cycle and SelectedAvailableCycleIndex stay aligned. Reset and
 * HasValueChanged both measure against the same default.
 */
using System.Collections.Generic;
using QuasaDex.Misc.Core;
using System.Linq;
using System;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class StandingOrderCycleItem : AbstractNewRemittanceItem, IResettable
	{
		private StandingOrderCycle _cycle;
		private StandingOrderOptions _options;
		private IList<StandingOrderCycle> _availableCycles;
		private int _selectedAvailableCycleIndex;

		public StandingOrderCycleItem()
		{
		}

		public StandingOrderCycle Cycle {
			get {
				return _cycle;
			}
			set {
				_cycle = value;
				UpdateSelectedAvailableCycleIndex ();
				RaisePropertyChanged (() => DisplayString);
				RaiseValueChanged ();
			}
		}

		public StandingOrderOptions Options {
			get {
				return _options;
			}
			set {
				_options = value;
				UpdateAvailableCycles ();
				RaisePropertyChanged (() => AvailableCycles);
				RaisePropertyChanged (() => AvailableCyclesStrings);
			}
		}

		public IList<StandingOrderCycle> AvailableCycles {
			get {
				return _availableCycles;
			}
			set {
				_availableCycles = value;
			}
		}

		/// <summary>
		/// The default is the first monthly cycle of length 1, or else the first available cycle;
		/// it is null when the list is null or empty.
		/// </summary>
		private StandingOrderCycle DefaultCycle {
			get {
				if (AvailableCycles == null) {
					return null;
				}

				if (AvailableCycles.Count > 0) {
					foreach (StandingOrderCycle cycle in AvailableCycles) {
						if (cycle.TimeUnit == StandingOrderTimeUnit.Month && cycle.CycleLength == 1) {
							return cycle;
						}
					}
					return AvailableCycles [0];
				}

				return null;
			}
		}

		public string HintText {
			get {
				return NMResources.GetString ("new_remittance_standingordercycle");
			}
		}

		public string DisplayString {
			get {
				if (Cycle == null) {
					return string.Empty;
				}
				return Cycle.ToDisplayString ();
			}
		}

		public string[] AvailableCyclesStrings {
			get { 
				// Because of the as-cast, a result that is not a List<string> yields an empty
				// array.
				var rawAvailableCycleStrings = AvailableCycles.ToDisplayStrings () as List<string>;
				if (rawAvailableCycleStrings != null) {
					return rawAvailableCycleStrings.ToArray ();
				} else {
					return new string[0];
				}
			}
		}

		public int SelectedAvailableCycleIndex {
			get {
				return _selectedAvailableCycleIndex;
			}
			private set {
				_selectedAvailableCycleIndex = value;
				RaisePropertyChanged ("SelectedAvailableCycleIndex");
			}
		}

		/// <summary>
		/// An index outside 0..Count-1, including the -1 passed by ResetCycleTo, selects index 0
		/// and the first cycle, or null when the list is empty.
		/// </summary>
		public void SelectAvailableCycleAtIndex(int selectedAvailableCycleIndex) {
			if (AvailableCycles == null) {
				SelectedAvailableCycleIndex = 0;
				Cycle = null;
			} else if (selectedAvailableCycleIndex > -1 && selectedAvailableCycleIndex < AvailableCycles.Count) {
				SelectedAvailableCycleIndex = selectedAvailableCycleIndex;
				Cycle = AvailableCycles [selectedAvailableCycleIndex];
			} else {
				SelectedAvailableCycleIndex = 0;
				Cycle = AvailableCycles.Count > 0 ? AvailableCycles [0] : null;
			}
		}

		private void UpdateSelectedAvailableCycleIndex() {
			// A cycle that is not in the list gives IndexOf -1, which Math.Max clamps to 0; a
			// cycle at position 2 yields 2.
			SelectedAvailableCycleIndex = AvailableCycles != null ? Math.Max (AvailableCycles.IndexOf (Cycle), 0) : 0;
		}

		private void UpdateAvailableCycles() {
			AvailableCycles = _options.GetCycles ();
			// The current cycle is kept if the new list is null or still contains it; a reset
			// happens only when the cycle is missing from the list or no cycle is set.
			if (Cycle != null) {
				if (AvailableCycles != null) {
					if (!AvailableCycles.Contains (Cycle)) {
						ResetCycle ();
					}
				}
			} else {
				ResetCycle ();
			}
		}

		private void ResetCycle() {
			ResetCycleTo (DefaultCycle);
		}

		private void ResetCycleTo(StandingOrderCycle selectedCycle) {
			var selectedCycleIndex = selectedCycle != null && AvailableCycles != null ? AvailableCycles.IndexOf (selectedCycle) : -1;
			SelectAvailableCycleAtIndex (selectedCycleIndex);
		}

		public bool HasValueChanged {
			get {
				var defaultCycle = DefaultCycle;
				// False whenever either cycle is null, so a null or empty list never reports a
				// change.
				return Cycle != null && defaultCycle != null ? !Cycle.Equals (defaultCycle) : false;
			}
		}

		public void Reset ()
		{
			ResetCycle ();
		}
	}
}
