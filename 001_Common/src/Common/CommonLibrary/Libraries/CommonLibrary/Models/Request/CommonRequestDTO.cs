/*
 * Carries one string Key for a request; it stays null unless set.
 */
namespace CommonLibrary.Models.Request
{
    public class CommonRequestDTO
    {
        public string Key { get; set; }  
    }
}
