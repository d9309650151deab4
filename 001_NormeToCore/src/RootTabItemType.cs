namespace NormeTo.Core
{
	/// <summary>
	/// The positions of the tabs of the iPhone root view (TabRootViewModel), as passed to
	/// PresentationParameters.SwitchTabPresentationParams.
	/// </summary>
	public static class RootTabItemType
	{
		// 0: finances, 2: post box (not switched to in code)
		public const int Remittance = 1;
		/// <summary>
		/// These values are tab positions, so reordering the tabs means these constants must change
		/// too.
		/// </summary>
		public const int Map = 3;
		public const int More = 4;
	}
}
