/*
 * Tab view model that pushes two child screens on start, chosen by the presentation hint it
 * receives through Init. Input carries that hint, and it defaults to Default when built without
 * one or when no input is passed. The TemplateListViewModel hint shows MoreViewModel with
 * createPasswordBeforeChangingCredentials set, followed by TemplatesListViewModel. Any other hint
 * shows MoreViewModel followed by SecurityViewModel.
 */
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
    public class TabMoreViewModel
        : NMViewModel
    {
        public TabMoreViewModel()
        {
        }

        public class Input
        {
            public Input()
            {
                ChildrenPresentationHint = MoreChildrenPresentationHint.Default;
            }

            public Input(MoreChildrenPresentationHint childrenPresentationHint)
            {
                ChildrenPresentationHint = childrenPresentationHint;
            }

            private MoreChildrenPresentationHint _childrenPresentationHint;

            public MoreChildrenPresentationHint ChildrenPresentationHint
            {
                get
                {
                    return _childrenPresentationHint;
                }

                // The private setter means the hint can only be chosen through an Input
                // constructor.
                private set
                {
                    _childrenPresentationHint = value;
                }
            }
        }

        private MoreChildrenPresentationHint _childrenPresentationHint;

        /// <summary>
        /// Start reads the hint stored here, so Init has to run before Start for a non-default hint
        /// to take effect.
        /// </summary>
        public void Init(Input input = null)
        {
            if (input != null)
                _childrenPresentationHint = input.ChildrenPresentationHint;
            else
                _childrenPresentationHint = MoreChildrenPresentationHint.Default;
        }

        public override void Start()
        {
            base.Start();

            if (_childrenPresentationHint == MoreChildrenPresentationHint.TemplateListViewModel)
            {
                // The flag reaches MoreViewModel as a navigation parameter named
                // createPasswordBeforeChangingCredentials.
                ShowViewModel<MoreViewModel>(new { createPasswordBeforeChangingCredentials = true });
                ShowViewModel<TemplatesListViewModel>();
            }
            else
            {
                ShowViewModel<MoreViewModel>();
                ShowViewModel<SecurityViewModel>();
            }
        }
    }
}
