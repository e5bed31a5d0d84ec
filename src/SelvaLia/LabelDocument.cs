/*
 * Defines a label template: the settings for each placeholder value on a label, and the document
 * that holds page layout, printer, file password and signature, data source settings and the
 * drawing objects. Save writes the database password into its encrypted field and serializes the
 * document to UTF-8 XML. It then compresses the XML with Deflate, encrypts it with AES under a
 * random IV placed after a magic header, and writes it through a temporary file. Load reverses
 * these steps, also accepts unencrypted XML, and restores the plain password. Runtime members are
 * not serialized and stay empty after Load; the caller must set DbTable and DbIndex before
 * ResolveDbText can fill placeholders.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.IO.Compression;
using System.Data;

namespace SelvaLia
{
    // 标签数据项（一个标签内 {x} 对应的一段设定）
    [Serializable]
    public class LabelDataItem
    {
        public int Type { get; set; }          // 0常量 1流水号 2日期时间 3数据库
        public string SharedName { get; set; } // 对应topSharedList名称
        public string Text { get; set; }       // 常量/显示文本

        public int SerialType { get; set; }        // 流水进制
        public int SerialStep { get; set; }        // 增长步长
        public string SerialChars { get; set; }    // 自定义字符
        public bool FixedLength { get; set; }      // 固定长度

        public int DateTimeType { get; set; }      // 1当前 2印制
        public string DateTimeFormat { get; set; }
        public int DateTimeOffset { get; set; }

        public string DatabaseField { get; set; }  // 数据库字段名

        /// <summary>
        /// XmlSerializer calls this constructor before reading elements, so an item saved without
        /// SerialStep or DateTimeType keeps 1 instead of 0.
        /// </summary>
        public LabelDataItem()
        {
            SerialStep = 1; DateTimeType = 1;
        }

        /// <summary>
        /// Any Type outside 1–3, including negative values, is named as a constant. For example,
        /// Type 1 with Text "001" gives Display "流水号:001".
        /// </summary>
        public string TypeName
        {
            get
            {
                switch (Type)
                {
                    case 1: return "流水号";
                    case 2: return "日期/时间";
                    case 3: return "数据库";
                    default: return "常量";
                }
            }
        }
        public string Display { get { return TypeName + ":" + (Text ?? ""); } }

        /// <summary>
        /// Every member is a string or a value type, so changing a property on the clone never
        /// changes the original item.
        /// </summary>
        public LabelDataItem Clone()
        {
            return new LabelDataItem
            {
                Type = Type, SharedName = SharedName, Text = Text,
                SerialType = SerialType, SerialStep = SerialStep, SerialChars = SerialChars,
                FixedLength = FixedLength, DateTimeType = DateTimeType,
                DateTimeFormat = DateTimeFormat, DateTimeOffset = DateTimeOffset,
                DatabaseField = DatabaseField
            };
        }
    }

    // 整体模板文档
    [Serializable]
    public class LabelDocument
    {
        /// <summary>
        /// Prefixed to every signature input. Changing this text makes all stored signatures
        /// mismatch, so every signed file would report as tampered.
        /// </summary>
        private const string SecuritySalt = "SelvaLia.FileSecurity#2026";

        public string Version { get; set; }
        public string Software { get; set; }

        public double LabelWidth { get; set; }   // 纸张宽(mm)
        public double LabelHeight { get; set; }  // 纸张高(mm)

        public int Columns { get; set; }         // 横向分布数量
        public int Rows { get; set; }            // 纵向分布数量
        public double LeftMargin { get; set; }   // 左间距
        public double TopMargin { get; set; }    // 上间距
        public double RightMargin { get; set; }  // 右间距
        public double BottomMargin { get; set; } // 下间距
        public double GapX { get; set; }         // 标签间横向间距
        public double GapY { get; set; }         // 标签间纵向间距

        public string PrinterName { get; set; }  // 打印机名
        public int PrintMode { get; set; }       // 打印方式
        public string PrinterPath { get; set; }  // 端口/地址
        public int Dpi { get; set; }             // 分辨率(dpi)
        public int ArrangeType { get; set; }     // 整列方式

        // 文件密码
        public int FilePermissions { get; set; }      // 权限
        public int FilePasswordUse { get; set; }      // 0使用原密码 1使用新密码
        public string FilePasswordHash { get; set; }  // 密码哈希

        // 安全签名（用于识别被其它软件修改过的文件，见 ComputeSecuritySig/VerifySecurity）
        public string FileSecuritySig { get; set; }   // SHA1十六进制

        // 数据库数据块
        public int DatabaseType { get; set; }      // 数据库类型
        public string DatabaseFile { get; set; }   // 数据库/文件路径
        public string DatabaseSeparator { get; set; } // 文本分隔符
        public bool DatabaseHasHeader { get; set; }   // 第一行为字段名
        public string DatabaseTable { get; set; }     // 表名
        public string[] DatabaseFields { get; set; }  // 字段名数组
        public string DatabaseConnString { get; set; } // 数据库连接字符串
        /// <summary>
        /// Never written to XML. Only DatabasePasswordEnc is persisted, and Save refreshes it from
        /// this property.
        /// </summary>
        [XmlIgnore]
        public string DatabasePassword { get; set; }   // 数据库密码
        public string DatabasePasswordEnc { get; set; } // 密码加密存储(Base64, AES)

        /// <summary>
        /// After Load this is null, so DbEnabled stays false until a table with at least one row is
        /// assigned.
        /// </summary>
        [XmlIgnore]
        public DataTable DbTable { get; set; }     // 当前加载的数据表(不序列化)
        [XmlIgnore]
        public int DbIndex { get; set; }           // 当前记录索引(1起)
        [XmlIgnore]
        public List<int> DbSelected { get; set; }  // 选中记录的行索引(0起)
        [XmlIgnore]
        public bool DbEnabled { get { return DbTable != null && DbTable.Rows.Count > 0; } }

        // 运行状态（非设置，每次打印/编辑会话中变化）
        [XmlIgnore]
        public int SerialCounter { get; set; }     // 流水号计数器
        [XmlIgnore]
        public int LastQuantity { get; set; }      // 上次份数
        [XmlIgnore]
        public int LastCopies { get; set; }        // 上次份数

        /// <summary>
        /// Kept in insertion order. Drawing order comes from SortedObjects.
        /// </summary>
        public List<LabelObject> Objects { get; set; }

        /// <summary>
        /// A file missing any of these elements keeps the default shown here after deserialization,
        /// because the serializer only overwrites elements that are present.
        /// </summary>
        public LabelDocument()
        {
            Version = "1.0";
            Software = "SelvaLia";
            LabelWidth = 60; LabelHeight = 40;
            Columns = 1; Rows = 1;
            LeftMargin = 2; TopMargin = 2; RightMargin = 2; BottomMargin = 2;
            GapX = 2; GapY = 2;
            Objects = new List<LabelObject>();
        }

        public double CellWidth
        {
            // Margins and gaps count only when Columns > 1. Example: width 60, left and right
            // margins 2, GapX 2, Columns 3 gives (60-2-2-4)/3 ≈ 17.33 mm; with one column the full
            // 60 is returned.
            get { return Columns > 1 ? (LabelWidth - LeftMargin - RightMargin - GapX * (Columns - 1)) / Columns : LabelWidth; }
        }
        public double CellHeight
        {
            // Same rule vertically. Rows 1 returns LabelHeight without subtracting margins.
            get { return Rows > 1 ? (LabelHeight - TopMargin - BottomMargin - GapY * (Rows - 1)) / Rows : LabelHeight; }
        }
        public double PaperWidth { get { return LabelWidth; } }  // 纸张
        public double PaperHeight { get { return LabelHeight; } }

        public List<LabelObject> SortedObjects()
        {
            // Copies the list so that sorting never reorders Objects itself. List.Sort is not
            // stable, so objects with equal Layer may come out in any relative order.
            var list = new List<LabelObject>(Objects);
            list.Sort((a, b) => a.Layer.CompareTo(b.Layer));
            return list;
        }

        public int MaxLayer()
        {
            // Starts at 0, so an empty list or all-negative layers return 0.
            int m = 0;
            foreach (var o in Objects) if (o.Layer > m) m = o.Layer;
            return m;
        }

        // 解析数据块文本：将 {字段名} 替换为数据库当前记录对应值（如文本 "http://{URL}"）
        public string ResolveDbText(string text)
        {
            // The text is returned unchanged when it is empty, when no rows are loaded, or when
            // the 1-based DbIndex is outside 1..Rows.Count.
            if (string.IsNullOrEmpty(text) || !DbEnabled || DbIndex < 1 || DbIndex > DbTable.Rows.Count) return text;
            if (DatabaseFields == null || DatabaseFields.Length == 0) return text;
            // Cheap early exit for text with no placeholder.
            if (text.IndexOf('{') < 0) return text;
            string result = text;
            DataRow row = DbTable.Rows[DbIndex - 1];
            foreach (string fld in DatabaseFields)
            {
                if (string.IsNullOrEmpty(fld)) continue;
                string ph = "{" + fld + "}";
                // Each field is replaced once, in the order of DatabaseFields. Placeholders for
                // names that are not in DatabaseFields stay literal.
                if (result.IndexOf(ph) < 0) continue;
                string val = DbTable.Columns.Contains(fld) ? Convert.ToString(row[fld]) : "";
                result = result.Replace(ph, val ?? "");
            }
            return result;
        }

        // 计算 SHA1 十六进制（小写），用于文件签名
        public static string Sha1Hex(string text)
        {
            // Empty or null input yields "" instead of a hash.
            if (string.IsNullOrEmpty(text)) return "";
            using (var sha1 = new SHA1Managed())
            {
                byte[] b = sha1.ComputeHash(Encoding.UTF8.GetBytes(text));
                var sb = new StringBuilder();
                // Each of the 20 hash bytes becomes two lowercase hex digits, giving 40
                // characters.
                for (int i = 0; i < b.Length; i++) sb.Append(b[i].ToString("x2"));
                return sb.ToString();
            }
        }

        // 签名数据项：覆盖安全相关字段（密码/权限/是否修改密码）
        public static string ComputeSecuritySig(string pwdHash, int permissions, int passwordUse)
        {
            // Fields are joined as salt|hash|permissions|use, with a null hash becoming empty.
            // Their order and the separators must not change, or existing signatures stop
            // matching.
            return Sha1Hex(SecuritySalt + "|" + (pwdHash ?? "") + "|" + permissions + "|" + passwordUse);
        }

        // 校验文档安全签名。
        // hasSecurity：文档带有签名
        // tampered    ：签名校验失败（说明文件被本软件之外的程序修改过）
        public static void VerifySecurity(LabelDocument doc, out bool hasSecurity, out bool tampered)
        {
            hasSecurity = false; tampered = false;
            // A null document reports no signature and not tampered.
            if (doc == null) return;
            string sig = doc.FileSecuritySig;
            if (string.IsNullOrEmpty(sig))
            {
                // 老文件无签名（或由外部软件生成但未带签名）
                hasSecurity = false;
                return;
            }
            hasSecurity = true;
            string expected = ComputeSecuritySig(doc.FilePasswordHash, doc.FilePermissions, doc.FilePasswordUse);
            // Ordinal, case-sensitive comparison with the lowercase hex from Sha1Hex.
            tampered = sig != expected;
        }

        // 数据库密码加密（AES，自包含，避免依赖宿主密钥存储）
        static readonly byte[] DbPwdKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("SelvaLia.DatabasePassword.Key"));
        static readonly byte[] DbPwdIv = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("SelvaLia.DatabasePassword.IV"));

        public static string ProtectDbPassword(string plain)
        {
            // An empty password is stored as empty text, not as ciphertext.
            if (string.IsNullOrEmpty(plain)) return "";
            try
            {
                using (var aes = new System.Security.Cryptography.AesManaged())
                {
                    aes.Key = DbPwdKey; aes.IV = DbPwdIv;
                    aes.Mode = CipherMode.CBC; aes.Padding = PaddingMode.PKCS7;
                    using (var enc = aes.CreateEncryptor())
                    {
                        byte[] raw = Encoding.UTF8.GetBytes(plain);
                        byte[] cipher = enc.TransformFinalBlock(raw, 0, raw.Length);
                        // The "ENC1:" prefix lets UnprotectDbPassword tell encrypted values from
                        // plain ones.
                        return "ENC1:" + Convert.ToBase64String(cipher);
                    }
                }
            }
            catch { return ""; }
        }
        public static string UnprotectDbPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored)) return "";
            // A value without the prefix is returned as it is, treated as a plain password.
            if (!stored.StartsWith("ENC1:")) return stored;
            try
            {
                // Substring(5) skips the five-character "ENC1:" prefix.
                byte[] cipher = Convert.FromBase64String(stored.Substring(5));
                using (var aes = new System.Security.Cryptography.AesManaged())
                {
                    aes.Key = DbPwdKey; aes.IV = DbPwdIv;
                    aes.Mode = CipherMode.CBC; aes.Padding = PaddingMode.PKCS7;
                    using (var dec = aes.CreateDecryptor())
                    {
                        byte[] raw = dec.TransformFinalBlock(cipher, 0, cipher.Length);
                        return Encoding.UTF8.GetString(raw);
                    }
                }
            }
            catch { return ""; }
        }

        // 模板文件加密（AES-256-CBC + Deflate 压缩）
        // 文件头：magic[4] "SPN1" + IV[16] + 密文
        static readonly byte[] DocKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("SelvaLia.Template.File.Key"));
        static readonly byte[] DocMagic = new byte[] { 0x53, 0x50, 0x4E, 0x31 }; // "SPN1"
        const int DocIvLength = 16;

        public static bool IsEncryptedFile(byte[] data)
        {
            // The minimum is 4 + 16 + 16 = 36 bytes: magic, IV and at least one ciphertext block,
            // since PKCS7 always emits at least one block. Shorter data is treated as not
            // encrypted.
            if (data == null || data.Length < DocMagic.Length + DocIvLength + DocIvLength) return false;
            for (int i = 0; i < DocMagic.Length; i++)
                if (data[i] != DocMagic[i]) return false;
            return true;
        }

        static byte[] EncryptTemplate(byte[] xml)
        {
            // Compression comes before encryption, because the ciphertext would not compress.
            byte[] packed = Deflate(xml);
            byte[] iv = new byte[DocIvLength];
            // A fresh random IV is made on every save and stored in the header, so DecryptTemplate
            // can recover it.
            using (var rng = new RNGCryptoServiceProvider()) rng.GetBytes(iv);
            byte[] cipher;
            using (var aes = new AesManaged())
            {
                aes.Key = DocKey; aes.IV = iv;
                aes.Mode = CipherMode.CBC; aes.Padding = PaddingMode.PKCS7;
                using (var enc = aes.CreateEncryptor())
                    cipher = enc.TransformFinalBlock(packed, 0, packed.Length);
            }
            // Layout: magic at offset 0, IV at offset 4, ciphertext from offset 20.
            byte[] output = new byte[DocMagic.Length + DocIvLength + cipher.Length];
            Buffer.BlockCopy(DocMagic, 0, output, 0, DocMagic.Length);
            Buffer.BlockCopy(iv, 0, output, DocMagic.Length, DocIvLength);
            Buffer.BlockCopy(cipher, 0, output, DocMagic.Length + DocIvLength, cipher.Length);
            return output;
        }

        /// <summary>
        /// Expects data that passed IsEncryptedFile. Shorter input would make the IV copy or the
        /// cipher array size fail.
        /// </summary>
        static byte[] DecryptTemplate(byte[] fileData)
        {
            byte[] iv = new byte[DocIvLength];
            Buffer.BlockCopy(fileData, DocMagic.Length, iv, 0, DocIvLength);
            int cipherOffset = DocMagic.Length + DocIvLength;
            byte[] cipher = new byte[fileData.Length - cipherOffset];
            Buffer.BlockCopy(fileData, cipherOffset, cipher, 0, cipher.Length);
            byte[] packed;
            using (var aes = new AesManaged())
            {
                aes.Key = DocKey; aes.IV = iv;
                aes.Mode = CipherMode.CBC; aes.Padding = PaddingMode.PKCS7;
                using (var dec = aes.CreateDecryptor())
                    packed = dec.TransformFinalBlock(cipher, 0, cipher.Length);
            }
            return Inflate(packed);
        }

        static byte[] Deflate(byte[] data)
        {
            using (var ms = new MemoryStream())
            {
                // leaveOpen is true so that disposing the DeflateStream flushes the final
                // compressed block while ms stays readable for ToArray.
                using (var df = new DeflateStream(ms, CompressionMode.Compress, true))
                    df.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }

        static byte[] Inflate(byte[] data)
        {
            using (var ms = new MemoryStream(data))
            using (var df = new DeflateStream(ms, CompressionMode.Decompress))
            using (var outMs = new MemoryStream())
            {
                byte[] buf = new byte[8192];
                int n;
                // Reads in 8 KB chunks until Read returns 0, because the inflated size is not
                // known in advance.
                while ((n = df.Read(buf, 0, buf.Length)) > 0)
                    outMs.Write(buf, 0, n);
                return outMs.ToArray();
            }
        }

        // 保存/加载（XML，整体加密存储）；保存失败时提示并返回 false
        public bool Save(string path)
        {
            try
            {
                // Runs before serialization so the file carries the current password in encrypted
                // form. Note that this mutates the document.
                DatabasePasswordEnc = ProtectDbPassword(DatabasePassword);
                var serializer = new XmlSerializer(typeof(LabelDocument));
                byte[] xml;
                using (var ms = new MemoryStream())
                {
                    var settings = new System.Xml.XmlWriterSettings
                    {
                        Encoding = new UTF8Encoding(false),
                        Indent = true
                    };
                    using (var xw = System.Xml.XmlWriter.Create(ms, settings))
                    {
                        serializer.Serialize(xw, this);
                    }
                    xml = ms.ToArray();
                }
                // The whole encrypted file is written to the .tmp file first, so a failure while
                // encrypting or writing leaves the existing template untouched.
                string tmp = path + ".tmp";
                File.WriteAllBytes(tmp, EncryptTemplate(xml));
                File.Copy(tmp, path, true);
                // A failed delete is ignored and leaves the .tmp file beside the template.
                try { File.Delete(tmp); } catch { }
                return true;
            }
            catch (Exception ex) { MessageBox.Show("保存模板失败：" + ex.Message); return false; }
        }

        public static LabelDocument Load(string path)
        {
            try
            {
                byte[] fileData = File.ReadAllBytes(path);
                byte[] xml;
                if (IsEncryptedFile(fileData))
                {
                    // A decryption failure returns null at once, with a warning that differs from
                    // the generic error.
                    try { xml = DecryptTemplate(fileData); }
                    catch (Exception decEx)
                    {
                        MessageBox.Show("打开模板失败：文件已加密但无法解密，可能已被修改或损坏。\r\n\r\n" + decEx.Message,
                            "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }
                else xml = fileData; // 兼容旧版本明文模板
                var serializer = new XmlSerializer(typeof(LabelDocument));
                LabelDocument doc;
                using (var ms = new MemoryStream(xml))
                    doc = (LabelDocument)serializer.Deserialize(ms);
                // Also accepts a stored value without the "ENC1:" prefix, which passes through
                // unchanged.
                doc.DatabasePassword = UnprotectDbPassword(doc.DatabasePasswordEnc);
                return doc;
            }
            catch (Exception ex) { MessageBox.Show("打开模板失败：" + ex.Message); return null; }
        }
    }
}
