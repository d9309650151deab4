/*
 * Holds an attachment's name, content type and content stream, all set once in the constructor;
 * the stream is kept by reference, not copied.
 */
using System.IO;

namespace NormeTo.Core
{
    public class EmailAttachment
    {
        public EmailAttachment(string name, string contentType, Stream content)
        {
            Name = name;
            ContentType = contentType;
            Content = content;
        }

        public Stream Content { get; private set; }

        public string ContentType { get; private set; }

        public string Name { get; private set; }
    }
}
