/*
 * Gives the name selection a resource-string placeholder as its default name whenever base startup
 * leaves that name unset.
 */
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class TemplateNameSelectionViewModel : AbstractNameSelectionViewModel
	{
		public TemplateNameSelectionViewModel(IDataContainerService dataContainerService) : base(dataContainerService)
		{
		}

		public override void Start()
		{
			base.Start();

			// Checked after base.Start() so a name set there is kept; null and empty both get the
			// placeholder.
			if (string.IsNullOrEmpty(_defaultName)) {
				_defaultName = NMResources.GetString("new_remittance_template_name_placeholder");
			}
		}
	}
}
