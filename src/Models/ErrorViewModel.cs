/*
 * Carries a request identifier to an error page, showing it only when non-empty.
 */
namespace SyncfusionASPNETCoreApplication1.Models
{
    public class ErrorViewModel
    {
        public string RequestId { get; set; }

        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
    }
}
