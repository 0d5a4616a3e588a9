/*
 * Top of a response: a typed value plus the returned checks, which default to empty.
 */
namespace Teltevik.entities.response
{
    public class Response
    {
        public ResponseValue Value;
        public Check[] Checks = new Check[0];
    }
}
