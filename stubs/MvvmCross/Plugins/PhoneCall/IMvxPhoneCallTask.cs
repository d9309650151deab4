// Stands in for MvvmCross 5 (MvvmCross.Plugins.PhoneCall): the platform dials the number.
namespace MvvmCross.Plugins.PhoneCall
{
    public interface IMvxPhoneCallTask
    {
        void MakePhoneCall(string name, string number);
    }
}
