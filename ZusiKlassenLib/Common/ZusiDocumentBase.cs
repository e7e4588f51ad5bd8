using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using log4net;

namespace ZusiKlassenLib.Common
{
    /// <summary>
    /// An XML document of Zusi's. A missing or empty path starts an empty document.
    /// </summary>
    public abstract class ZusiDocumentBase
    {
        protected readonly ILog _log;
        protected string _startElement;
        protected Encoding _encoding;
        private readonly WriteFlags _flags;

        public string FileName { get; private set; }
        public bool IsDirty => GetDirty();

        protected ZusiDocumentBase(string filename, WriteFlags flags)
        {
            _log = LogManager.GetLogger(GetType());
            _flags = flags;
            Load(filename);
        }

        /// <summary>
        /// Keeps the file name and parses the file if it exists, read with _encoding where that is set.
        /// </summary>
        protected void Load(string filename)
        {
            FileName = filename;
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
                return;
            XDocument doc;
            if (_encoding == null)
                doc = XDocument.Load(filename);
            else
                using (var reader = new StreamReader(filename, _encoding))
                    doc = XDocument.Load(reader);
            ParseDocument(doc);
        }

        protected abstract void ParseDocument(XDocument doc);
        protected abstract bool GetDirty();
        protected abstract void SaveDocument(XmlWriter writer);

        public void Save() => SaveAs(FileName);

        public virtual void SaveAs(string filename) => SaveAs(filename, _flags);

        public void SaveAs(string filename, WriteFlags flags)
        {
            if (flags.HasFlag(WriteFlags.CreateMissing))
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(filename));
                Directory.CreateDirectory(folder);
            }
            var settings = new XmlWriterSettings
            {
                Encoding = _encoding ?? new UTF8Encoding(false),
                Indent = true,
                OmitXmlDeclaration = !flags.HasFlag(WriteFlags.Headers)
            };
            using (XmlWriter writer = XmlWriter.Create(filename, settings))
                SaveDocument(writer);
            if (flags.HasFlag(WriteFlags.FileNameFromGivenPath))
                FileName = filename;
        }
    }
}
