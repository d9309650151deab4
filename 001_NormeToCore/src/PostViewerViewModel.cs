using System;
using System.IO;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
	public class PostViewerViewModel : BaseTanChallengeViewModel
	{
		/// <summary> 
		/// Representa el estado de vista y el contexto de ejecución del <see cref="PostViewerViewModel"/>.
		/// </summary>
		public class Input
		{
			private string title;

			private int postDocumentId;

			public Input() { }

			public static Input CreateInputForPostDocument(int postDocumentId, string title) 
			{ 
				return new Input 
				{ 
					PostDocumentId = postDocumentId,
					Title = title
				}; 
			}
			public static Input CreateEmptyScreenInput()
			{
				return new Input
				{
					PostDocumentId = -1,
					Title = string.Empty
				};
			}
			/// <summary>
			/// Representa el título que debería mostrar la vista del <see cref="PostViewerViewModel"/>.
			/// </summary>
			public string Title 
			{ 
				get 
				{ 
					return title; 
				}
				private set
				{
					title = value; 
				}
			}
			/// <summary>
			/// Determina si el <see cref="Input"/> referencia un documento del banco existente a través de su identificador.
			/// </summary>
			public bool HasQueryablePostDocumentId
			{
				get
				{
					return PostDocumentId >= 0;
				}
			}
			/// <summary> 
			/// El identificador único del documento del banco que debe ser mostrado por vista.
			/// </summary> 
			public int PostDocumentId 
			{ 
				get 
				{ 
					return postDocumentId; 
				}
				private set
				{
					postDocumentId = value;
				}
			}
		}

		private readonly IPostProcessService postProcessService;

		private readonly IAutoManagedTemporaryFilesService temporaryFilesService;

		private readonly IExceptionReportingService exceptionReportingService;

		private readonly ISharingService sharingService;

		private int postDocumentId;

		private AutoManagedFileToken temporaryFileToken;

		private bool hasPostDocument;

		private bool isLoading;

		private Uri postDocumentUri;

		private string title;

		private bool showEmptyScreen;

		private IMvxCommand shareCommand;

		/// <summary>
		/// Crea una nueva instancia de un <see cref="PostViewerViewModel"/>.
		/// </summary> 
		/// <param name="postProcessService">
		/// El servicio de negocio que el <see cref="PostViewerViewModel"/> disponibilizará en la IU para 
		/// interactuar con los procesos de negocio que le conciernen
		/// </param>
		/// <param name="temporaryFilesService">
		/// El servicio que el <see cref="PostViewerViewModel"/> estará usándo para crear y referenciar
		/// aquellos archivos temporales necesarios.
		/// </param>
		/// <param name="challengeProcessService">
		/// El servicio que el <see cref="PostViewerViewModel"/> estará usándo para implementar un patrón que le facilitará la interacción con el usuario
		/// cuándo se necesite un reto TAN a fin de poder confirmar la acción del usuario.
		/// </param>
		public PostViewerViewModel(
			IPostProcessService postProcessService,
			IAutoManagedTemporaryFilesService temporaryFilesService,
			IExceptionReportingService exceptionReportingService,
			INMDeviceInfoService deviceInfoService,
			ISharingService sharingService,
			IChallengeProcessService challengeProcessService
			): base(challengeProcessService) 
		{
			this.postProcessService = postProcessService;
			this.temporaryFilesService = temporaryFilesService;
			this.exceptionReportingService = exceptionReportingService;
			this.sharingService = sharingService;
		}

		/// <summary> 
		/// Anunciante de parámetros de viewmodel para una vista en oportunidad que esta fué creada.
		/// </summary> 
		/// <param name="input">
		/// El <see cref="Input"/> del cual se obtendrá la información de estado de vista
		/// y de contexto de ejecución para ser mostrado adecuadamente por pantalla.
		/// </param>
		public void Init(Input input) 
		{ 
			if (input == null) 
				return; 

			ShowEmptyScreen = true; 

			if (input.HasQueryablePostDocumentId)
			{
				Title = input.Title;
				postDocumentId = input.PostDocumentId;
				hasPostDocument = true;
			}
			else
			{
				Title = string.Empty;
				hasPostDocument = false;
			}
		}

		/// <summary> 
		/// Función que anuncia cuando se ha iniciado el <see cref="PostViewerViewModel"/>.
		/// </summary> 
    	public override void Start() 
		{ 
			base.Start(); 
			 
			this.PrepareTemporaryFile();
		} 

		/// <summary>
		/// Función que anuncia cuando se va a mostrar el <see cref="PostViewerViewModel"/>.
		/// </summary> 
		public override void OnViewModelWillAppear() 
		{ 
			base.OnViewModelWillAppear(); 
			 
			this.LoadDocumentFileIfNecessary();
		}

		/// <summary> 
		/// Función que anuncia para cuándo el <see cref="PostViewerViewModel"/> se esconde.
		/// </summary> 
		public override void OnViewModelWillDisappear() 
		{ 
			base.OnViewModelWillDisappear(); 
		} 		

		/// <summary> 
		/// El anunciador que indica si el <see cref="PostViewerViewModel"/> tiene o no una consulta en curso.
		/// </summary> 
		/// <value> 
		/// El parámetro es anunciado como "IsLoading" en oportunidad que el mismo sea reasignado.
		/// </value> 
		public bool IsLoading 
		{ 		
			get 
			{ 
				return isLoading; 
			} 
			set 
			{ 
				isLoading = value; 
				 
				base.RaisePropertyChanged("IsLoading"); 
				 
				ShareCommand.RaiseCanExecuteChanged(); 
			} 
		} 

		/// <summary> 
		/// El <see cref="Uri"/> cuándo el pdf ha sido obtenido y puesto en un archivo temporal.
		/// </summary>
		/// <value> 
		/// El parámetro es anunciado como "PostDocumentUri" en oportunidad que el mismo sea reasignado.
		/// </value>
		public Uri PostDocumentUri 
		{ 
			get 
			{ 
				return postDocumentUri; 
			} 
			set 
			{ 
				postDocumentUri = value; 

				base.RaisePropertyChanged("PostDocumentUri"); 

				ShareCommand.RaiseCanExecuteChanged(); 
			} 
		} 

		/// <summary> 
		/// El título que deberá mostrar la vista cuando el mismo sea presentado.
		/// </summary>
		/// <value> 
		/// El parámetro es anunciado como "Title" en oportunidad que el mismo sea reasignado.
		/// </value> 
		public string Title 
		{ 
			get 
			{ 
				return title; 
			} 
			set 
			{ 
				title = value; 

				base.RaisePropertyChanged("Title"); 
			} 
		}  

		/// <summary> 
		/// El anunciador que indica si la presente vista se debe mostrar como vacía o no.
		/// </summary>
		/// <value> 
		/// El parámetro es anunciado como "ShowEmptyScreen" en oportunidad que el mismo sea reasignado.
		/// </value>
		public bool ShowEmptyScreen 
		{ 		
			get 
			{ 
				return showEmptyScreen; 
			} 
			set 
			{ 
				showEmptyScreen = value; 
				 
				base.RaisePropertyChanged("ShowEmptyScreen"); 
			} 
		} 

		/// <summary>
		/// Especialidad de comando que facilita compartir el archivo pdf temporal en la aplicación
		/// a través de los medios inter-aplicaciones disponibles.
		/// </summary> 
		public IMvxCommand ShareCommand 
		{ 		
			get 
			{ 
				if (this.shareCommand == null) 
					this.shareCommand = new MvxCommand(this.ExecuteShare, this.CanExecuteShare);

				return this.shareCommand; 
			} 
		} 

		/// <summary> 
		/// Especialidad de comando que facilita la manera de cerrar la vista actual.
		/// </summary>
		public IMvxCommand CloseCommand 
		{ 		
			get 
			{ 
				return new MvxCommand(ExecuteClose); 
			} 
		}

		/// <summary> 
		/// Crea el archivo temporal del documento cuando la vista referencia un documento del banco.
		/// </summary>
		private void PrepareTemporaryFile() 
		{
			if (hasPostDocument) 
				temporaryFileToken = temporaryFilesService.CreateTemporaryFile(this.LoadPostDocumentData);
		} 

		/// <summary>
		/// Carga el archivo pdf del documento cuando el <see cref="PostViewerViewModel"/>
		/// se muestra necesario de una carga.
		/// </summary> 
		private async void LoadDocumentFileIfNecessary() 
		{ 
			if (temporaryFileToken == null) 
			{ 
				ShowEmptyScreen = true; 

				return; 
			} 

			try 
			{ 
				if (temporaryFilesService.WillReloadDataForTemporaryFile(temporaryFileToken)) 
				{ 
					ShowEmptyScreen = true; 

					IsLoading = true; 
				} 

				PostDocumentUri = await temporaryFilesService.GetUriForTemporaryFile(temporaryFileToken); 

				ShowEmptyScreen = false; 

				await postProcessService.MarkPostDocumentAsRead(postDocumentId, TanChallengeCallback, false); 
			} 
			catch (Exception exc) 
			{ 
				exceptionReportingService.ReportException(exc);  
			} 
			finally 
			{ 
				IsLoading = false; 
			} 
		}

		/// <summary>
		/// Libera el archivo temporal del pdf del <see cref="PostViewerViewModel"/>
		/// cuándo la vista se cierra.
		/// </summary> 
		private async Task ReleaseTemporaryFile()
		{
			if (temporaryFileToken != null) 
			{ 
				await temporaryFilesService.ReleaseTemporaryFile(temporaryFileToken); 

				temporaryFileToken = null; 
			}
		}		

		/// <summary>
		/// El procedimiento asincronico que carga un archivo temporal pdf en memoria para manipularlo posteriormente.
		/// </summary>
		/// <returns>
		/// El resultado en memoria del pdf obtenido.
		/// </returns>
		private async Task<FileDescriptor> LoadPostDocumentData()
		{
			var result = await postProcessService.GetDataForPostDocument (postDocumentId, TanChallengeCallback);
			
			return new FileDescriptor(new MemoryStream(result), "pdf"); 
		}

		/// <summary>
		/// El procedimiento asincrónico que comparte el archivo temporal pdf en el presente <see cref="PostViewerViewModel"/>
		/// cuándo el comando de compartir es efectivo.
		/// </summary>
		private async void SharePostDocument() 
		{ 
			if (temporaryFileToken == null) 
				return; 
	 
			try { 
				temporaryFilesService.GuardTemporaryFileAgainstDeletion(temporaryFileToken); 
				 
				await sharingService.SharePdf(PostDocumentUri); 
			} 
			finally { 
				temporaryFilesService.ResetTemporaryFileDeletionGuard(temporaryFileToken); 
			} 
		} 

		private void ExecuteShare() 
		{ 
			this.SharePostDocument();
		}

		/// <summary>
		/// Define si el comando de compartir pdf tiene authorización de ejecución o no.
		/// </summary>
		/// <returns>
		/// TRUE en caso que la autorización de ejecución del comando sea concedida.
		/// FALSE en caso que la autorización de ejecución del comando sea denegada.
		/// </returns>
		private bool CanExecuteShare() 
		{ 
			while (IsLoading) 
				 
				return false; 
	 
			return PostDocumentUri != null; 
		} 

		private async void ExecuteClose()
		{
			await this.ReleaseTemporaryFile();

			Close(this);
		}
	}
}
