using QuasaDex.Data;
using SQLite;
using System.Text.RegularExpressions;

namespace NormeTo.Core
{
	public class PostDocumentKindService : IPostDocumentKindService
	{
		static readonly Regex _customerAndAccountRelatedRegex;
		static readonly Regex _securityRelatedRegex;
		static readonly Regex _contractRelatedRegex;
		static readonly Regex _statementRegex;

		public PostDocumentKindService()
		{
		}

		public PostDocument.PostDocumentKind GetPostDocumentKindFromDravavanTitle(string title) {
			if(_statementRegex.IsMatch(title)) {
				return PostDocument.PostDocumentKind.Statement;
			}
			else if(_customerAndAccountRelatedRegex.IsMatch(title)) {
				return PostDocument.PostDocumentKind.CustomerAndAccountRelated;
			}
			else if(_securityRelatedRegex.IsMatch(title)) {
				return PostDocument.PostDocumentKind.SecurityPaperRelated;
			}
			else if(_contractRelatedRegex.IsMatch(title)) {
				return PostDocument.PostDocumentKind.ContractRelated;
			}

			return PostDocument.PostDocumentKind.Unknown;
		}

		static PostDocumentKindService() {
			_statementRegex = new Regex("^(Kartenabrechnung|Kontoauszug Nr\\.) .*$");
			_customerAndAccountRelatedRegex = new Regex("^(Angebot|Anlagen|Auflösung|Bestätigung Anlage|Buchungsposten|DA - Kontoauszug|DA nicht ausgeführt|Erträgnisaufstellung|Festgeldmitteilung|Freigabe fehlt|Fälligkeit|Fälligkeit m\\. Zinsz\\.|Gutschriftsretouren|Hinweis Darl\\. Zinsen|Hinweis Darl\\. fällig|Hinweis Zinsänderung|Hinweis Überziehung|Information|Kontoabrechnung|Kundeninformation|Lastschriftrückgabe|Mitteilung Sparplan|OMS Kundeninfo|Papierverzicht|Prolongation|Rechnung Umsatz-St\\.|Rechnungsabschluss|SEPA-Prenotification|Saldenmitteilung|Scheck nicht eingel\\.|Sofortkredit letzte Rate|Steuerbescheinigung|Storno|Umsatz|Umsatz Anlage|Umsatz Ausl\\.-Anlage|Umsatz SEPA Anlage|Umsatzanlage|Verlustverrechnung|Zahlungserinnerung|Zinsablauf|Zinsbescheinigung|Zinstermin|Zinstermin Passiv|Überw\\. nicht ausgef\\.) .*$");
			_securityRelatedRegex = new Regex("^(Auftragsbestätigung|Depotauszug|Depotbuchung|Depotlöschung|Empfehlung|Erträgnisse|Fälligkeit|Hauptversammlung|Info|Kapitalveränderung|Vermögensaufstellung|Vorabinfo Fälligkeit|Wertpapierabrechnung) .*$");
			_contractRelatedRegex = new Regex("^(Vertrag|Vertragsänderung) .*$");
		}
	}
}
