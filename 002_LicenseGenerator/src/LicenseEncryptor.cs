/*
 * Builds and checks product license keys, and reads and writes two binary files that share one
 * layout: a license file and a validity-period file. A key is an SHA-1 hash of the product name,
 * edition, version and product code, cut to five dash-separated groups. RevertLicenseKey finds the
 * edition by regenerating candidate keys and comparing them. Each file holds three plain header
 * strings (product, version, product id) behind a block of one-byte lengths. These are followed by
 * a fixed number of fields that EncryptCode turns into Base64 AES text, again behind one-byte
 * lengths. A reader must use the same field count as the writer, and DecryptCode must get the same
 * product_version and product id inputs that encryption used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LicenseGenerator
{
  /**
   * ライセンス生成クラス
   */
  public class LicenseEncryptor
  {
    public static readonly string LICENSE_FILE_EXTENSION      = ".lic";

    /// <summary>
    /// Number of plain header strings in both file kinds: product, version and product id, in that
    /// order.
    /// </summary>
    public static readonly int HEADER_LEN                     = 3;
    /// <summary>
    /// Encrypted fields in a license file: edition, expiry, app id, license key, issue time and
    /// issue count, which writer and reader index in that order.
    /// </summary>
    public static readonly int CONTENTS_LICENSE_LEN           = 6;
    /// <summary>
    /// Encrypted fields in a validity-period file: creation, check-in and check-out dates, license
    /// key and remaining days.
    /// </summary>
    public static readonly int CONTENTS_VALIDITY_LEN          = 5;
    /// <summary>
    /// In .NET custom formats '/' is the culture's date separator, so the separator written follows
    /// the current culture.
    /// </summary>
    public const string VALIDITY_PERIOD_DATE_FORMAT           = "yyyy/MM/dd";

    /// <summary>
    /// Put first in every string GenerateLicenseKey hashes, so a key only matches an encryptor
    /// built with the same name.
    /// </summary>
    public string ProductName { get; private set; }

    /**
     * コンストラクタ
      * @param productname プロダクト名を取得
     */
    public LicenseEncryptor(string productname)
    {
      this.ProductName = productname;
    }

    /**
     * ライセンスキー生成
     * @param productcode プロダクトコード
     * @param edition エディション
     * @param version バージョン
     * @return ライセンスキー
     */
    public string GenerateLicenseKey(string productcode, string edition, string version)
    {
      // Parts are joined with underscores in this fixed order; changing the order, separator or
      // casing of any part changes every key, and keys already issued would no longer match.
      string basecode = this.ProductName + "_" + edition + "_" + version + "_" + productcode;

      byte[] data = Encoding.UTF8.GetBytes(basecode);

      SHA1 sha1 = SHA1.Create();

      // 20-byte SHA-1 digest of the UTF-8 text.
      byte[] sha1data = sha1.ComputeHash(data);

      sha1.Clear();

      StringBuilder key = new StringBuilder();
      // Each byte becomes two lowercase hex digits, giving 40 characters; _ShortageCode needs at
      // least 25.
      Array.ForEach(sha1data, h => key.Append(h.ToString("x2")));

      return _ShortageCode(key.ToString());
    }

    /**
     * ライセンキー復号
     * @param lickey 復号するライセンスキー
     * @param productcode プロダクトコード
     * @param versions バージョン一覧
     * @param editions エディション一覧
     * @param edition 復号できたエディション
     * @reurn true:復号成功、false:復号失敗
     */
    public bool RevertLicenseKey(string lickey, string productcode, string[] versions, string[] editions, out string edition)
    {
      // Set first so callers see an empty edition on every false result.
      edition = string.Empty;
      try
      {
        // Editions are the outer loop and the method returns on the first match, so if two pairs
        // give the same key the earlier edition in the array wins; empty arrays give false.
        foreach (var e in editions)
        {
          foreach (var v in versions)
          {
            // Rebuilt with this instance's ProductName, so lickey must come from an encryptor with
            // the same name; the comparison is exact and case-sensitive, and generated keys are
            // upper-case.
            var key1 = GenerateLicenseKey(productcode, e, v);
            if(_IsMatchByteCode(lickey, key1))
            {
              edition = e;
              return true;
            }
          }
        }
      }
      catch
      {
        // Any exception, such as from a null array, is reported as no match.
        return false;
      }
      return false;
    }

    /**
     * ライセンスファイル出力
     * @param filename 出力ファイル名
     * @param product プロダクト名
     * @param version バージョン
     * @param edition エディション
     * @param datetime 有効期限
     * @param appid アプリケーションID
     * @param productid ProductID
     * @param licensekey 生成したライセンスキー
     * @param issueddatetime 発行日時
     * @param issuedcount 発行回数 
     * @return true:ファイル出力正常
     */
    public static bool WriteLicenseFile(string filename,string product, string version, string edition, string datetime, string appid, string productid, string licensekey, string issueddatetime, int issuedcount)
    {
      try
      {
        // Header strings are written as plain UTF-8; this order fixes which slot the readers map
        // to product, version and product id.
        var ary1 = new string[]
        {
          product,
          version,
          productid,
        };

        var headerdatas = new List<byte[]>();
        var headerlenary = new byte[HEADER_LEN];
        for (int i = 0; i < HEADER_LEN; i++)
        {
          var cur = ary1[i];
          var curdata = Encoding.UTF8.GetBytes(cur);
          headerdatas.Add(curdata);
          // Each length must fit one byte; a field over 255 UTF-8 bytes makes Convert.ToByte throw
          // OverflowException, which the catch turns into false before any file is opened.
          headerlenary[i] = Convert.ToByte(curdata.Length);
        }

        // Same product_version string the reader rebuilds from the header; it is passed as
        // EncryptCode's product argument, and productid as its key argument.
        var key = product + "_" + version;
        var ary2 = new string[]
        {
          edition,
          datetime,
          appid,
          licensekey,
          issueddatetime,
          issuedcount.ToString()
        };

        var contentsdatas = new List<byte[]>();
        var contentslenary = new byte[CONTENTS_LICENSE_LEN];

        for (int i = 0; i < CONTENTS_LICENSE_LEN; i++)
        {
          var cur = ary2[i];
          // Result is Base64 of AES-CBC output: a 29-character key is 29 bytes, padded to 32,
          // giving 44 Base64 characters. Plain fields up to 175 bytes keep the result at 236
          // characters, within the length byte. A null from EncryptCode makes GetBytes throw, and
          // the method returns false.
          var encrypted = EncryptCode(key, productid, cur);
          var curdata = Encoding.UTF8.GetBytes(encrypted);
          contentsdatas.Add(curdata);
          contentslenary[i] = Convert.ToByte(curdata.Length);
        }

        // FileMode.Create replaces an existing file; everything is encoded before opening, so an
        // encoding failure leaves an existing file as it was.
        using (FileStream fs = new FileStream(filename, FileMode.Create))
        {
          // Layout: 3 length bytes, 3 header strings, 6 length bytes, 6 Base64 fields, with no
          // separators or checksum.
          fs.Write(headerlenary, 0, HEADER_LEN);
          headerdatas.ForEach(data => fs.Write(data, 0, data.Length));
          fs.Write(contentslenary, 0, CONTENTS_LICENSE_LEN);
          contentsdatas.ForEach(data => fs.Write(data, 0, data.Length));
        }

      }
      catch
      {
        return false;
      }
      return true;
    }

    /**
     * ライセンスファイル読み込み
     * @param filename 読み込みファイル名
     * @param product プロダクト名
     * @param version バージョン
     * @param edition エディション
     * @param datetime 有効期限
     * @param appid アプリケーションID
     * @param productid ProductID
     * @param licensekey ライセンスキー
     * @param issueddatetime 発行日時
     * @param issuedcount 発行回数
     * @return true:ファイル読み込み正常
     */
    public static bool ReadLicenseFile(string filename, out string product, out string version, out string edition, out string datetime, out string appid, out string productid, out string licensekey, out string issueddatetime, out int issuedcount)
    {
      // Outputs are set before the try so each has a value on every return; values assigned before
      // a later failure stay set even though false is returned.
      product = null;
      version = null;
      edition = null;
      datetime = null;
      appid = null;
      productid = null;
      licensekey = null;
      issueddatetime = null;
      issuedcount = 0;
      try
      {
        var output = new string[HEADER_LEN];
        var headerlenary = new byte[HEADER_LEN];

        var resary = new string[CONTENTS_LICENSE_LEN];
        var contentslenary = new byte[CONTENTS_LICENSE_LEN];

        using (FileStream fs = new FileStream(filename, FileMode.Open))
        {
          // Reads back WriteLicenseFile's layout. The stored lengths decide how many bytes each
          // following Read takes, so a five-field validity-period file does not line up here.
          fs.Read(headerlenary, 0, HEADER_LEN);
          for (int i = 0; i < HEADER_LEN; i++)
          {
            Byte cur = headerlenary[i];
            byte[] buf = new byte[cur];
            fs.Read(buf, 0, cur);
            output[i] = Encoding.UTF8.GetString(buf);
          }
          product = output[0];
          version = output[1];
          productid = output[2];
          // Key is rebuilt from the file's own header, so decryption depends on the header strings
          // as stored.
          var key = product + "_" + version;

          fs.Read(contentslenary, 0, CONTENTS_LICENSE_LEN);
          for (int i = 0; i < CONTENTS_LICENSE_LEN; i++)
          {
            Byte cur = contentslenary[i];
            byte[] buf = new byte[cur];
            fs.Read(buf, 0, cur);
            string cv = Encoding.UTF8.GetString(buf);
            // DecryptCode returns null when the text is not valid Base64 or does not decrypt, so a
            // field may come back null while the method still returns true.
            string v = DecryptCode(key, productid, cv);
            resary[i] = v;
          }
        }

        edition = resary[0];
        datetime = resary[1];
        appid = resary[2];
        licensekey = resary[3];
        issueddatetime = resary[4];
        // TryParse leaves 0 when the count is null or not a number, without affecting the return
        // value.
        int.TryParse(resary[5], out issuedcount);
      }
      catch
      {
        return false;
      }
      return true;
    }

    /**
     * 情報を暗号化します
     * @param product プロダクト名
     * @param key 暗号化用のkey
     * @param code 暗号化対象の情報
     * @return 暗号化された文字列
     */
    public static string EncryptCode(string product, string key, string code)
    {
      byte[] EncryptedData = null;

      try
      {
        // RijndaelManaged defaults to a 256-bit key, 128-bit block, CBC and PKCS7 padding, so the
        // derived key is 32 bytes and the IV 16.
        RijndaelManaged myRijndael = new RijndaelManaged();

        // 暗号化用のKey、IVを生成
        byte[] bsalt = System.Text.Encoding.UTF8.GetBytes(product + "+" + key);
        // PBKDF2 with 1000 iterations, where the password is the product argument and the salt is
        // product + "+" + key. The IV is the next 16 bytes after the key from the same stream, so
        // the same inputs always yield the same key and IV, and the same plaintext encrypts to the
        // same text.
        var rvp1 = new Rfc2898DeriveBytes(product, bsalt, 1000);
        byte[] key1 = rvp1.GetBytes(myRijndael.KeySize / 8);
        byte[] iv1 = rvp1.GetBytes(myRijndael.BlockSize / 8);

        myRijndael.IV = iv1;
        myRijndael.Key = key1;

        // 暗号化対象文字列をバイト列へ変換
        byte[] toEncryptBytes = System.Text.Encoding.UTF8.GetBytes(code);

        // 暗号化・復号ストリーム
        ICryptoTransform encryptor = myRijndael.CreateEncryptor();
        // Empty input still gives one full padding block of 16 bytes, which is 24 Base64
        // characters.
        EncryptedData = encryptor.TransformFinalBlock(toEncryptBytes, 0, toEncryptBytes.Length);
        encryptor.Dispose();
      }
      catch
      {
        // Any failure, such as a null code, returns null instead of throwing.
        return null;
      }

      // 暗号化後、Base64文字列にして返す
      return System.Convert.ToBase64String(EncryptedData);
    }

    /**
     * 情報を復号化します。
     * @param product プロダクト名
     * @param key 暗号化時に使用したキー
     * @param code 暗号化された情報
     * @return 情報を復号化した文字列
     */
    public static string DecryptCode(string product, string key, string code)
    {
      string ret = null;

      try
      {
        RijndaelManaged myRijndael = new RijndaelManaged();

        // 暗号化用のKey、IVを生成
        byte[] bsalt = System.Text.Encoding.UTF8.GetBytes(product + "+" + key);
        // Must match EncryptCode's derivation exactly, including the order of the two GetBytes
        // calls, or decryption yields nothing usable.
        var rvp1 = new Rfc2898DeriveBytes(product, bsalt, 1000);
        byte[] key1 = rvp1.GetBytes(myRijndael.KeySize / 8);
        byte[] iv1 = rvp1.GetBytes(myRijndael.BlockSize / 8);

        myRijndael.Key = key1;
        myRijndael.IV = iv1;

        byte[] toDecodedBytes = System.Convert.FromBase64String(code);

        // 暗号化・復号ストリーム
        ICryptoTransform decryptor = myRijndael.CreateDecryptor();
        // A wrong key or IV, or truncated input, usually fails the padding check and throws, which
        // the catch turns into null.
        byte[] decryptedData = decryptor.TransformFinalBlock(toDecodedBytes, 0, toDecodedBytes.Length);
        decryptor.Dispose();
        ret = Encoding.UTF8.GetString(decryptedData);
      }
      catch
      {
        return null;
      }

      return ret;
    }

    // 有効期限ファイルを作成する
    public static bool CreateValidityPeriodFile(string filename, string product, string version, string productid, string licensekey, int remaindays)
    {
      try
      {
        var ary1 = new string[]
        {
          product,
          version,
          productid,
        };

        var headerdatas = new List<byte[]>();
        var headerlenary = new byte[HEADER_LEN];
        for (int i = 0; i < HEADER_LEN; i++)
        {
          var cur = ary1[i];
          var curdata = Encoding.UTF8.GetBytes(cur);
          headerdatas.Add(curdata);
          headerlenary[i] = Convert.ToByte(curdata.Length);
        }
        // All three dates start as today's local date; WriteValidityPeriodFile is the path for
        // storing other dates.
        var creationdate = DateTime.Now.ToString(VALIDITY_PERIOD_DATE_FORMAT);
        var checkindate = DateTime.Now.ToString(VALIDITY_PERIOD_DATE_FORMAT);
        var checkoutdate = DateTime.Now.ToString(VALIDITY_PERIOD_DATE_FORMAT);
        // "d3" pads to at least three digits, e.g. 7 becomes "007" and 1200 stays "1200"; the
        // reader's int.TryParse reads both forms.
        var remain = remaindays.ToString("d3");
        var ary2 = new string[]
        {
          creationdate,
          checkindate,
          checkoutdate,
          licensekey,
          remain.ToString()
        };

        var contentsdatas = new List<byte[]>();
        var contentslenary = new byte[CONTENTS_VALIDITY_LEN];
        var key = product + "_" + version;
        for (int i = 0; i < CONTENTS_VALIDITY_LEN; i++)
        {
          var cur = ary2[i];
          var encrypted = EncryptCode(key, productid, cur);
          var curdata = Encoding.UTF8.GetBytes(encrypted);
          contentsdatas.Add(curdata);
          contentslenary[i] = Convert.ToByte(curdata.Length);
        }

        // Same layout as the license file but with five encrypted fields.
        using (FileStream fs = new FileStream(filename, FileMode.Create))
        {
          fs.Write(headerlenary, 0, HEADER_LEN);
          headerdatas.ForEach(data => fs.Write(data, 0, data.Length));
          fs.Write(contentslenary, 0, CONTENTS_VALIDITY_LEN);
          contentsdatas.ForEach(data => fs.Write(data, 0, data.Length));
        }

      }
      catch
      {
        return false;
      }
      return true;
    }

    /**
     * ライセンス有効期限ファイル読み込み
     * @param filename 読み込みファイル名
     * @param product プロダクト名
     * @param version バージョン
     * @param productid ProductID
     * @param licensekey ライセンスキー
     * @param creationdate 作成日
     * @param checkindate チェックイン日
     * @param checkoutdate チェックアウト日
     * @param remaindays 残日数
     * @return true:ファイル読み込み正常
     */
    public static bool ReadValidityPeriodFile(string filename, string product, string version, string productid, string licensekey, out string creationdate, out string checkindate, out string checkoutdate, out int remaindays)
    {
      // Outputs are set before the try so each has a value on every return.
      remaindays = 0;
      creationdate = null;
      checkindate = null;
      checkoutdate = null;
      try
      {
        var output = new string[HEADER_LEN];
        var headerlenary = new byte[HEADER_LEN];

        var resary = new string[CONTENTS_VALIDITY_LEN];
        var contentslenary = new byte[CONTENTS_VALIDITY_LEN];

        using (FileStream fs = new FileStream(filename, FileMode.Open))
        {
          fs.Read(headerlenary, 0, HEADER_LEN);
          for (int i = 0; i < HEADER_LEN; i++)
          {
            Byte cur = headerlenary[i];
            byte[] buf = new byte[cur];
            fs.Read(buf, 0, cur);
            output[i] = Encoding.UTF8.GetString(buf);
          }
          // These four are ordinary parameters, so the values read from the file replace them only
          // inside this method, and the key is built from the file's header rather than the
          // caller's arguments.
          product = output[0];
          version = output[1];
          productid = output[2];
          var key = product + "_" + version;

          fs.Read(contentslenary, 0, CONTENTS_VALIDITY_LEN);
          for (int i = 0; i < CONTENTS_VALIDITY_LEN; i++)
          {
            Byte cur = contentslenary[i];
            byte[] buf = new byte[cur];
            fs.Read(buf, 0, cur);
            string cv = Encoding.UTF8.GetString(buf);
            string v = DecryptCode(key, productid, cv);
            resary[i] = v;
          }
        }

        creationdate = resary[0];
        checkindate = resary[1];
        checkoutdate = resary[2];
        licensekey = resary[3];
        // Accepts both the padded form from CreateValidityPeriodFile and the plain form from
        // WriteValidityPeriodFile; an unreadable value leaves 0.
        int.TryParse(resary[4], out remaindays);
      }
      catch
      {
        return false;
      }
      return true;
    }

    /**
     * ライセンス有効期限ファイル書き込み
     * @param filename 書き込みファイル名
     * @param product プロダクト名
     * @param version バージョン
     * @param productid ProductID
     * @param licensekey ライセンスキー
     * @param creationdate 作成日
     * @param checkindate チェックイン日
     * @param checkoutdate チェックアウト日
     * @param remaindays 残日数
     * @return true:ファイル書き込み正常
     */
    public static bool WriteValidityPeriodFile(string filename, string product, string version, string productid, string licensekey, string creationdate, string checkindate, string checkoutdate, int remaindays)
    {
      try
      {
        var ary1 = new string[]
        {
          product,
          version,
          productid
        };

        var headerdatas = new List<byte[]>();
        var headerlenary = new byte[HEADER_LEN];
        for (int i = 0; i < HEADER_LEN; i++)
        {
          var cur = ary1[i];
          var curdata = Encoding.UTF8.GetBytes(cur);
          headerdatas.Add(curdata);
          headerlenary[i] = Convert.ToByte(curdata.Length);
        }
        // Dates are written as given, without checking them against VALIDITY_PERIOD_DATE_FORMAT,
        // and remaindays is written without padding.
        var ary2 = new string[]
        {
          creationdate,
          checkindate,
          checkoutdate,
          licensekey,
          remaindays.ToString()
        };

        var contentsdatas = new List<byte[]>();
        var contentslenary = new byte[CONTENTS_VALIDITY_LEN];
        var key = product + "_" + version;
        for (int i = 0; i < CONTENTS_VALIDITY_LEN; i++)
        {
          var cur = ary2[i];
          var encrypted = EncryptCode(key, productid, cur);
          var curdata = Encoding.UTF8.GetBytes(encrypted);
          contentsdatas.Add(curdata);
          contentslenary[i] = Convert.ToByte(curdata.Length);
        }

        // Overwrites the whole file, so updating one field means passing all current values back
        // in.
        using (FileStream fs = new FileStream(filename, FileMode.Create))
        {
          fs.Write(headerlenary, 0, HEADER_LEN);
          headerdatas.ForEach(data => fs.Write(data, 0, data.Length));
          fs.Write(contentslenary, 0, CONTENTS_VALIDITY_LEN);
          contentsdatas.ForEach(data => fs.Write(data, 0, data.Length));
        }
      }
      catch
      {
        return false;
      }
      return true;
    }

    /**
     * ライセンスキー短縮
     * @param original 対象となるキー
     * @return 短縮キー
     */
    private static string _ShortageCode(string original)
    {
      StringBuilder keyParts = new StringBuilder();
      // Takes the first 25 of the 40 hex characters in five groups of five, giving a 29-character
      // key once the trailing dash is removed; input shorter than 25 characters makes Substring
      // throw ArgumentOutOfRangeException.
      for (int i = 0; i < 5; i++)
      {
        int start = i * 5;
        string part = original.Substring(start, 5);
        keyParts.Append(part);
        keyParts.Append("-");
      }
      keyParts.Remove(keyParts.Length - 1, 1); // 最後の-取る

      // Upper-cased, so keys contain only 0-9, A-F and dashes.
      return keyParts.ToString().ToUpper();
    }

    /**
     * 比較を行います
     * @param comp1 比較1
     * @param comp2 比較2
     */
    private static bool _IsMatchByteCode(string comp1, string comp2)
    {
      bool ret = false;

      // Two nulls count as equal; one null counts as different.
      if((comp1 == null) && (comp2 == null))
      {
        return true;
      }

      if((comp1 == null) || (comp2 == null))
      {
        return false;
      }
      var val1 = Encoding.UTF8.GetBytes(comp1);
      var val2 = Encoding.UTF8.GetBytes(comp2);
      var len = val1.Length;
      // Strings whose UTF-8 lengths differ fail without entering the loop.
      if(len == val2.Length)
      {
        int i = 0;
        for(i = 0; i < len; i++)
        {
          if(val1[i] != val2[i])
          {
            break;
          }
        }
        // i reaches len only when no byte differed; for two empty strings len is 0, so the result
        // is true.
        ret = (i == len);
      }
      return ret;
    }
  }
}
