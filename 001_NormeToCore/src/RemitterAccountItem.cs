/*
 * Plain holder for the remitter account's name and IBAN; its setters neither check characters nor
 * raise change notifications.
 */
namespace NormeTo.Core
{
	public class RemitterAccountItem : AbstractNewRemittanceItem
	{
		private string name ;

		private string iban ;

		public RemitterAccountItem ()
		{
						
		}

		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}


		public string Iban {
			get {
				return iban;
			}
			set {
				iban = value;
			}
		}
	}
}
