/*
 * Holds three string properties as a plain data carrier with no logic.
 */
namespace CustomerPortal_NewBS4.HomeService
{
    public class PodDTO
    {
        public string PodDate { get; set; }

        public string PodAttachment { get; set; }

        public string returnMessage { get; set; }
    }
}
