/*
 * Turns callback-based alerts from an injected alert service into awaitable tasks. Each method
 * creates a TaskCompletionSource and returns its task at once. Whichever alert callback fires
 * first completes that task with a result for the user's choice. MultiOptionAlertResult carries
 * the chosen option index, using -1 when no option was chosen.
 */
using System.Threading.Tasks;
using QuasaDex.Misc.Core.Alerts;

namespace NormeTo.Core
{
    public class MultiOptionAlertResult
    {
        public MultiOptionAlertResult()
        {
            // -1 marks that no option was chosen; WasConfirmed tests for exactly this value.
            SelectedOption = -1;
        }

        public MultiOptionAlertResult(int selectedOption)
        {
            SelectedOption = selectedOption;
        }

        public bool WasConfirmed { get { return SelectedOption != -1; } }

        public int SelectedOption { get; private set; }
    }

	public class AsyncAlertService : IAsyncAlertService
	{
		private readonly INMAlertService _alertService;
		                                       
		public AsyncAlertService(INMAlertService alertService)
		{
			_alertService = alertService;
		}

		public Task<InfoAlertResult> ShowInfoAlert(string title, string message, string buttonText = "OK")
		{
			// The task is captured here because the callbacks later set the completion source
			// variable to null.
			var taskCompletionSource = new TaskCompletionSource<InfoAlertResult>();
            var task = taskCompletionSource.Task;

			_alertService.ShowInfoAlert(title,message,buttonText,() => 
			{
			   // Clearing the source after the first result makes any later callback do nothing,
			   // instead of throwing from a repeated SetResult.
			   if (taskCompletionSource!=null)
			   {
			     taskCompletionSource.SetResult(InfoAlertResult.Confirmed );
                 taskCompletionSource = null;
			   }	
			},() => 
			{
			   if (taskCompletionSource!=null)
			   {
			     // Dismissing the info alert still counts as a confirmation, reported as
			     // DismissedWithConfirm rather than Confirmed.
			     taskCompletionSource.SetResult(InfoAlertResult.DismissedWithConfirm);
                 taskCompletionSource = null;
			   }	
			});
		
		    return task;	                     
		}

		public Task<ConfirmationAlertResult> ShowConfirmationAlert(string title, string message, string buttonTextConfirm, string buttonTextDecline)
		{
			var taskCompletionSource = new TaskCompletionSource<ConfirmationAlertResult>();
			var task = taskCompletionSource.Task;

			_alertService.ShowConfirmationAlert(title,message,buttonTextConfirm,buttonTextDecline,() => 
			{
			   if (taskCompletionSource!=null)
			   {
			     taskCompletionSource.SetResult(ConfirmationAlertResult.Confirmed);
                 taskCompletionSource = null;
			   }	
			},() => 
			{
				if (taskCompletionSource != null)
				{
					taskCompletionSource.SetResult(ConfirmationAlertResult.Declined);
					taskCompletionSource = null;
				}
			});

			return task;
		}

        public Task<MultiOptionAlertResult> ShowMultiOptionAlert(string title, string message, string[] buttonTexts, string buttonTextDecline,string continueButtonText, string choiceDialogTitle)
        {
            var taskCompletionSource = new TaskCompletionSource<MultiOptionAlertResult>();
            var task = taskCompletionSource.Task;

            // The two null arguments are passed unset; the continue button text and choice dialog
            // title follow the callbacks in the call.
            _alertService.ShowMultiOptionAlert(title, message, buttonTexts, buttonTextDecline, null, null, (selectedOption) =>
            {
                if (taskCompletionSource != null)
                {
                    // Any index other than -1 reads as confirmed: choosing the first button, index
                    // 0, gives WasConfirmed true.
                    taskCompletionSource.SetResult(new MultiOptionAlertResult(selectedOption));
                    taskCompletionSource = null;
                }
            },
            () =>
            {
                if (taskCompletionSource != null)
                {
                    taskCompletionSource.SetResult(new MultiOptionAlertResult());
                    taskCompletionSource = null;
                }
            },continueButtonText,choiceDialogTitle);

            return task;
        }        
	}
}
