/*
 * Exercises LabelDocument persistence and lookups. Save followed by Load must round-trip page
 * settings, objects and data items, while the bytes on disk stay encrypted. Load must also accept
 * an unencrypted XmlSerializer file. ResolveDbText fills placeholders from the current table row,
 * and VerifySecurity must flag permission values that were changed without a matching signature.
 * Each test works in its own temporary directory, created in the constructor and removed in
 * Dispose.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Xunit;

namespace SelvaLia.Tests
{
    public class LabelDocumentTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh GUID-named
        /// directory and no two tests share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "selvalia-doc-" + Guid.NewGuid().ToString("N"));

        public LabelDocumentTests() { Directory.CreateDirectory(_dir); }
        /// <summary>
        /// Cleanup errors are swallowed so that a locked or already-removed directory cannot turn a
        /// passing test into a failure.
        /// </summary>
        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        /// <summary>
        /// Builds a document with a text object that carries a serial data item, plus an EAN-13
        /// barcode; the round-trip tests assert against exactly these values.
        /// </summary>
        private static LabelDocument SampleDoc()
        {
            var doc = new LabelDocument { LabelWidth = 80, LabelHeight = 50, PrintMode = 2, PrinterPath = "127.0.0.1" };
            var text = new LabelObject { ObjectType = ObjectType.Text, X = 3, Y = 4, Text = "品名" };
            text.DataItems = new System.Collections.Generic.List<LabelDataItem> { new LabelDataItem { Type = 1, Text = "007", SerialStep = 1 } };
            doc.Objects.Add(text);
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Barcode1D, Barcode1DType = Barcode1DType.Ean13, BarcodeData = "6901234567892" });
            return doc;
        }

        [Fact]
        public void SaveWritesEncryptedFileThatLoadsBack()
        {
            string path = Path.Combine(_dir, "a.spn");
            SampleDoc().Save(path);

            byte[] raw = File.ReadAllBytes(path);
            Assert.True(LabelDocument.IsEncryptedFile(raw));
            // Decoding the raw bytes as UTF-8 must not reveal the text object's content, so the
            // saved file cannot be plain XML.
            Assert.DoesNotContain("品名", Encoding.UTF8.GetString(raw));

            LabelDocument back = LabelDocument.Load(path);
            Assert.Equal(80, back.LabelWidth);
            Assert.Equal("127.0.0.1", back.PrinterPath);
            Assert.Equal(2, back.Objects.Count);
            Assert.Equal("品名", back.Objects[0].Text);
            Assert.Equal("007", back.Objects[0].DataItems[0].Text);
            Assert.Equal(Barcode1DType.Ean13, back.Objects[1].Barcode1DType);
        }

        [Fact]
        public void LoadAcceptsPlainXmlTemplate()
        {
            string path = Path.Combine(_dir, "plain.spn");
            // Writes the document with a bare XmlSerializer, bypassing Save, to produce an
            // unencrypted template that Load must still read.
            using (var fs = File.Create(path))
                new System.Xml.Serialization.XmlSerializer(typeof(LabelDocument)).Serialize(fs, SampleDoc());

            LabelDocument back = LabelDocument.Load(path);
            Assert.Equal(ObjectType.Barcode1D, back.Objects[1].ObjectType);
            Assert.Equal(50, back.LabelHeight);
        }

        [Fact]
        public void ResolveDbTextUsesCurrentRecordAndKnownFields()
        {
            var doc = new LabelDocument();
            var t = new DataTable();
            t.Columns.Add("Name"); t.Columns.Add("Url");
            t.Rows.Add("A", "x.example"); t.Rows.Add("B", "y.example");
            doc.DbTable = t;
            doc.DatabaseFields = new[] { "Name", "Url" };
            // DbIndex counts rows from 1. Index 2 selects the second row, so {Name} becomes B and
            // {Url} becomes y.example. {Other} is not in DatabaseFields and stays as typed.
            doc.DbIndex = 2;
            Assert.Equal("B http://y.example {Other}", doc.ResolveDbText("{Name} http://{Url} {Other}"));
            // The table has only two rows, so index 3 points past the end and the placeholder is
            // returned unchanged.
            doc.DbIndex = 3;
            Assert.Equal("{Name}", doc.ResolveDbText("{Name}"));
        }

        [Fact]
        public void VerifySecurityDetectsPermissionChangedOutsideTheProgram()
        {
            var doc = SampleDoc();
            doc.FilePasswordHash = LabelDocument.Sha1Hex("secret");
            doc.FilePermissions = 1;
            doc.FilePasswordUse = 1;
            // The signature binds the hash, the permissions and the password-use flag together, so
            // it is computed last, after all three are set.
            doc.FileSecuritySig = LabelDocument.ComputeSecuritySig(doc.FilePasswordHash, doc.FilePermissions, doc.FilePasswordUse);
            string path = Path.Combine(_dir, "sec.spn");
            doc.Save(path);

            bool has, tampered;
            LabelDocument.VerifySecurity(LabelDocument.Load(path), out has, out tampered);
            Assert.True(has);
            Assert.False(tampered);

            // 另一程序把只读权限改回可编辑
            LabelDocument edited = LabelDocument.Load(path);
            // Only the permission value changes; the stored signature is left as it was, so the
            // reloaded document must no longer match it.
            edited.FilePermissions = 0;
            edited.Save(path);
            LabelDocument.VerifySecurity(LabelDocument.Load(path), out has, out tampered);
            Assert.True(tampered);
        }
    }
}
