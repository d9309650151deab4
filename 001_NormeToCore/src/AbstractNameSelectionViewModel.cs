using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	using QuasaDex.Core.Core;

	using QuasaDex.Resources.Core;

	using MvvmCross.Core.ViewModels;




	/// <summary>

	/// This view model provides functionality for changing a name. This name is

	/// normally associated to a data container entry, so that at the end of the process the

	/// new name value will be saved.

	/// </summary>

	public class AbstractNameSelectionViewModel : NMViewModel
	{
		private readonly IDataContainerService _dataContainerService;

		protected string _title;

		protected string _nameDataContainerKey;

		protected string _defaultName;

		protected string _name;

		#region Initialization

		public AbstractNameSelectionViewModel (IDataContainerService dataContainerService)
		{
		    _dataContainerService = dataContainerService;

			_title = NMResources.GetString ("common_name");
		}

		public void Init (Input input)
		{

			// This replaces the resource title set in the constructor even when Input.Title is
			// null, so callers must always pass a title.
			_title = input.Title;

			_nameDataContainerKey = input.NameDataContainerKey;

			_defaultName = input.DefaultName;

			// A missing current name becomes an empty string, so Name starts non-null and an
			// untouched empty value is what gets saved.
			_name = input.CurrentName != null ? input.CurrentName : string.Empty;

		}


		public class Input
		{

			/// <summary>

			/// Gets or sets the title.

			/// </summary>

			public string Title { get; set; }

			/// <summary>

			/// Gets or sets the name data container key.

			/// </summary>

			public string NameDataContainerKey { get; set; }

			/// <summary>

			/// Gets or sets the default name.

			/// </summary>

			public string DefaultName { get; set; }

			/// <summary>

			/// Gets or sets the current name.

			/// </summary>

			public string CurrentName { get; set; }

		}

		#endregion



		/// <summary>

		/// Called when [view model will disappear].

		/// </summary>

		public override void OnViewModelWillDisappear ()
		{
			base.OnViewModelWillDisappear ();

		    // Without a key, the edited name is never persisted. A null or empty key skips the
		    // save, so a name-only edit is simply discarded.
		    if (!string.IsNullOrEmpty (_nameDataContainerKey))
			{
		        _dataContainerService.SaveData (_nameDataContainerKey, Name);

			}
		}

		#region Properties

		/// <summary>

		/// Gets or sets the title of the view to be presented.

		/// </summary>

		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;

				RaisePropertyChanged (() => Title);
			}
		}

		/// <summary>

		/// Gets or sets the name.

		/// </summary>

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;

				RaisePropertyChanged (() => Name);
			}
		}

		public string InitialName
		{
			get
			{
				// InitialName and the default name share one field.
				return _defaultName;
			}
			set
			{
				_defaultName = value;

				RaisePropertyChanged (() => InitialName);
			}
		}

		#endregion

		#region Commands

		/// <summary>

		/// Gets the close command. This command just closes this view model.

		/// </summary>

		public MvxCommand CloseCommand
		{
			get
			{
				// Each read builds a new command instance.
				return new MvxCommand (() => Close (this));
			}
		}

		#endregion
	}

}
