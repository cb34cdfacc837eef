/*
 * Carries what a pay page's subclass hands back: whether paying is allowed, a warning text and the
 * page data.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages.Base
{
    public class AppPayPageBasePaymentData
    {
        #region properties

        public bool IsPayAllowed { get; set; }

        public object Data { get; set; }

        public string WarningMassage { get; set; }
        #endregion
    }
}
