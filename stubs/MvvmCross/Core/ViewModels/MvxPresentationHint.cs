// Stands in for MvvmCross 5 (MvvmCross.Core.ViewModels): navigation requests and presentation hints handed to
// the presenter (MvvmCross.Core.Views.IMvxViewPresenter).
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxPresentationHint
    {
        protected MvxPresentationHint()
        {
        }
    }

    /// <summary>
    /// Empty here; MvvmCross's MvxRequestedBy carries a Type and AdditionalInfo and has ready
    /// instances such as Unknown.
    /// </summary>
    public class MvxRequestedBy
    {
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
        }

        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle, MvxRequestedBy requestedBy)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data;
            PresentationValues = presentationBundle?.Data;
            RequestedBy = requestedBy;
        }

        public Type ViewModelType { get; set; }

        public IDictionary<string, string> ParameterValues { get; set; }

        public IDictionary<string, string> PresentationValues { get; set; }

        public MvxRequestedBy RequestedBy { get; set; }
    }
}
