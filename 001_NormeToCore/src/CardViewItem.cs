/*
 * A bindable view item for a payment card that holds the card number, holder name, expiry, image
 * names and card images. Most setters raise a property-change notification so bound views refresh,
 * though ImageName and FallbackImageName do not. When ShouldMaskCard is true, the CardNumber and
 * CardExpiry getters return masked text, while the stored values stay unchanged.
 */
namespace NormeTo.Core {
  using System;
  
  using System.Text.RegularExpressions;
  
  using QuasaDex.Data.Sqlite;
  
  
  public class CardViewItem : ViewItem {
    
    private string _ImageName;
    
    private string _FallbackImageName;
    
    private string _CardNumber;
    
    private string _CardHolderName;
    
    private string _CardExpiry;
    
    private bool _ShouldMaskCard;
    
    private CardImage _Image;
    
    private CardImage _FallbackImage;
    
    public MvvmCross.Core.ViewModels.IMvxCommand MaskUnmaskCardCommand;
    
    public string ImageName {
      get {
        return this._ImageName;
      }
      set {
        this._ImageName = value;
      }
    }
    
    public string FallbackImageName {
      get {
        return this._FallbackImageName;
      }
      set {
        this._FallbackImageName = value;
      }
    }
    
    public string CardNumber {
      get {
        if (this.ShouldMaskCard) {
          // Each run of four digits followed by whitespace becomes "XXXX ", so the last group,
          // with nothing after it, stays visible: "1234 5678 9012 3456" reads as "XXXX XXXX XXXX
          // 3456". A null stored number makes Regex.Replace throw.
          return Regex.Replace(this._CardNumber, @"\d{4}\s", "XXXX ");
        }
        return this._CardNumber;
      }
      set {
        this._CardNumber = value;
        this.RaisePropertyChanged(() => CardNumber);
      }
    }
    
    public string CardHolderName {
      get {
        return this._CardHolderName;
      }
      set {
        this._CardHolderName = value;
        this.RaisePropertyChanged(() => CardHolderName);
      }
    }
    
    public string CardExpiry {
      get {
        if (this.ShouldMaskCard) {
          return "XX/XX";
        }
        return this._CardExpiry;
      }
      set {
        this._CardExpiry = value;
        this.RaisePropertyChanged(() => CardExpiry);
      }
    }
    
    public bool ShouldMaskCard {
      get {
        return this._ShouldMaskCard;
      }
      set {
        this._ShouldMaskCard = value;
        this.RaisePropertyChanged(() => ShouldMaskCard);
        // CardNumber and CardExpiry are re-announced because their getters read this flag, and
        // bound views would otherwise keep showing the old masked or unmasked text.
        this.RaisePropertyChanged(() => CardNumber);
        this.RaisePropertyChanged(() => CardExpiry);
      }
    }
    
    public CardImage Image {
      get {
        return this._Image;
      }
      set {
        this._Image = value;
        this.RaisePropertyChanged(() => Image);
      }
    }
    
    public CardImage FallbackImage {
      get {
        return this._FallbackImage;
      }
      set {
        this._FallbackImage = value;
        this.RaisePropertyChanged(() => FallbackImage);
      }
    }
    
    public string ExpiryTitle {
      get {
        // The title is fetched from resources on every read, and no change notification is ever
        // raised for it.
        return QuasaDex.Resources.Core.NMResources.GetString("card_management_expiry_title");
      }
    }
  }
}
