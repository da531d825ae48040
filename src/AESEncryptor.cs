/*
 * Compresses a file with Deflate, then encrypts it with AES-128 in CBC mode with PKCS7 padding.
 * The result goes to a sibling .enc file: a fresh 16-byte IV followed by the ciphertext.
 * FileDecrypt reads that IV back and runs the chain in reverse into a sibling .txt file. Both
 * methods build the key the same way from the password, so a file reads back only with a password
 * giving the same 16 key bytes.
 */
using System.IO;
using System.Text;
using System.IO.Compression;
using System.Security.Cryptography;

public class AESEncryptor
{
    private AESEncryptor ()
    {
    }

    #region public bool FileEncrypt(string FilePath, string Password)
    /// <summary>
    /// 指定したファイルを暗号化、圧縮して同じフォルダに.encファイルとして保存します
    /// </summary>
    public bool FileEncrypt (string FilePath, string Password)
    {
        byte[] buff = new byte[1024 * 4]; // 圧縮する時のバッファ

        // 出力ファイルパスを作成
        string scriptFileName = Path.GetFileNameWithoutExtension (FilePath);
        // The output keeps the folder and base name and swaps the extension, so "logs/save.dat"
        // becomes "logs/save.enc". FileMode.Create overwrites an existing file of that name.
        string filePath = Path.Combine (Path.GetDirectoryName (FilePath), scriptFileName) + ".enc";

        // .encファイルを作成
        using (FileStream OutFS = new FileStream (filePath, FileMode.Create, FileAccess.Write))
        using (AesManaged aes = new AesManaged ())
        {
            aes.BlockSize = 128;
            aes.KeySize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            byte[] buff2 = new byte[16];
            byte[] buff3 = Encoding.UTF8.GetBytes (Password); // パスワード

            // The key is the first 16 UTF-8 bytes of the password, with any unused positions set
            // to zero. A 20-byte password keeps only its first 16 bytes, and a non-ASCII character
            // takes two or more of the 16 positions.
            for (var i = 0; i < buff2.Length; i++)
            {
                if (i < buff3.Length)
                    buff2 [i] = buff3 [i];
                else
                    buff2 [i] = 0;
            }

            aes.Key = buff2;

            // 初期化ベクトルを作る（指定しないとランダム生成されるが、復号化できなくなるので指定が必要）
            byte[] buff4 = new byte[16];
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider ();
            // Each call draws a new IV of 16 random bytes, none of them zero.
            rng.GetNonZeroBytes (buff4);
            aes.IV = buff4;

            // 暗号化オブジェクトの作成
            ICryptoTransform sym = aes.CreateEncryptor (aes.Key, aes.IV);
            // 入力、出力ストリームを作る
            using (CryptoStream encStreram = new CryptoStream (OutFS, sym, CryptoStreamMode.Write))
            {
                // 先に初期化ベクトルを書き込む（復号化時に使用するため）
                OutFS.Write (buff4, 0, 16);
                // 圧縮オブジェクト作成
                using (DeflateStream Compress = new DeflateStream (encStreram, CompressionMode.Compress))
                // コピーするファイルのストリームの元を作る
                using (FileStream OrgFS = new FileStream (FilePath, FileMode.Open, FileAccess.Read))
                {
                    // ファイルの圧縮コピー
                    int readSize;

                    // The IV was written straight to OutFS before any data passed through the
                    // CryptoStream, so it occupies bytes 0 to 15 of the file. Each 4 KB chunk is
                    // then compressed and encrypted. Disposing the Deflate stream before the
                    // CryptoStream flushes the compressed tail ahead of the final padded block.
                    while ((readSize = OrgFS.Read (buff, 0, 1024 * 4)) > 0)
                        Compress.Write (buff, 0, readSize);
                }
            }
        }

        // Returns true whenever it completes; a failure to open, read or write surfaces as an
        // exception instead.
        return true;
    }
    #endregion

    #region private bool FileDecrypt(string FilePath, string Password)
    /// <summary>
    /// ファイルを復号化したのち解凍する
    /// </summary>
    private bool FileDecrypt (string FilePath, string Password)
    {
        byte[] buff = new byte[1024 * 4]; // 圧縮時に使うバッファ

        // ファイルがEncファイル出なかったら終了
        if (string.Compare (Path.GetExtension (FilePath), ".enc", true) != 0)
            return false;

        // 出力ファイルパスを作成
        string scriptFileName = Path.GetFileNameWithoutExtension (FilePath);
        // The result always gets a .txt extension whatever the file held before encryption, so
        // "logs/save.enc" becomes "logs/save.txt". Input without a .enc extension, compared
        // ignoring case, has already returned false.
        string txtFilePath = Path.Combine (Path.GetDirectoryName (FilePath), scriptFileName) + ".txt";
        using (FileStream OutFile = new FileStream (txtFilePath, FileMode.Create, FileAccess.Write))
        // 復号化するファイル
        using (FileStream OrgFS = new FileStream (FilePath, FileMode.Open, FileAccess.Read))
        // AESのIV、Key取得処理
        using (AesManaged aes = new AesManaged ())
        {
            aes.BlockSize = 128;
            aes.KeySize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            byte[] buff2 = new byte[16];
            byte[] buff3 = Encoding.UTF8.GetBytes (Password);	// パスワード

            for (var i = 0; i < buff2.Length; i++)
            {
                if (i < buff3.Length)
                    buff2 [i] = buff3 [i];
                else
                    buff2 [i] = 0;
            }

            aes.Key = buff2;
            // The IV is read off the front of the file before the CryptoStream wraps it, so
            // decryption starts at byte 16, matching the layout FileEncrypt writes.
            byte[] buff4 = new byte[16];
            // 暗号化ファイルの先頭から16バイトは初期化ベクトルを表す
            OrgFS.Read (buff4, 0, 16);
            aes.IV = buff4; // 初期化ベクトルを代入

            // 復号化クラス作成
            ICryptoTransform sym = aes.CreateDecryptor (aes.Key, aes.IV);

            // 暗号化を解除するストリームを作る
            using (CryptoStream deStream = new CryptoStream (OrgFS, sym, CryptoStreamMode.Read))
            // 復号化したデータを解凍するストリームを作る
            using (DeflateStream Compress = new DeflateStream (deStream, CompressionMode.Decompress))
            {
                // 復号化、解凍処理
                int readSize;

                while ((readSize = Compress.Read (buff, 0, 1024 * 4)) > 0)
                    OutFile.Write (buff, 0, readSize);
            }
        }

        return true;
    }
    #endregion
}
