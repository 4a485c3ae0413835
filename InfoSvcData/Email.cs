/*
 * Describes an email message: arrays of To, CC, BCC and Reply-To addresses, a single From address,
 * a subject, and separate plain-text and HTML bodies.
 */
namespace InfoSvc.Data
{
    public class Email : ServiceClass
    {
        public string[] ToAddress { get; set; }
        public string[] CCAddress { get; set; }
        public string[] BCCAddress { get; set; }
        public string[] ReplyToAddress { get; set; }
        public string FromAddress { get; set; }
        public string Subject { get; set; }
        public string PlainView { get; set; }
        public string HTMLView { get; set; }

    }
}
