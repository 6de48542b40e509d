/*
 * Pairs an integer response message code, zero by default, with a description that starts empty.
 */
namespace CommonLibrary.Models.Response
{
    public class CommonResponseMsgDto
    {
        public int ResponseMsgCode { get; set; }

        public string Desc { get; set; } = string.Empty;
    }
}
