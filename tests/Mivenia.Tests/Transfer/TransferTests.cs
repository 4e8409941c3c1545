/*
 * Tests three jobs of the transfer program directly, without showing its dialog: archive login,
 * listing the pictures in the working folder, and decrypting a folder. The working folder and its
 * pictures come from the WorkingFolder and Picture helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.transfer.dialogs;
using Xunit;
using Assert = Xunit.Assert;
using static Mivenia.Tests.Transfer9.TransferWindow;

/// <summary>
/// Jobs of the transfer program melviLia: archive login, the picture set of the working folder,
/// decrypting a folder.
/// </summary>
public class TransferTests
{
    [Fact]
    public void LoginAcceptsTheArchivePasswordAndRefusesAWrongOne()
    {
        Picture(WorkingFolder(), "Eins");
        using (var dlg = new DlgTransferMain())
        {
            // Closes any other form shown during login, such as the message raised by the wrong
            // password.
            Ui.WhenShown<Form>(f => f.Close(), f => !(f is DlgTransferMain));
            dlg.Authenticate(TestArchive.User, "falsch");
            Assert.False(dlg.IsAuthenticated);
            dlg.Authenticate(TestArchive.User, TestArchive.Password);
            Assert.True(dlg.IsAuthenticated);
        }
    }

    [Fact]
    public void ThePictureSetNamesTheFilesOfTheWorkingFolderWithTheirCase()
    {
        string temp = WorkingFolder();
        Picture(temp, "Zebra");
        Picture(temp, "Affe");
        // The delegate always returns true, so only the files found in the working folder decide
        // the count.
        var list = new MiveniaImageList(delegate(string path, ref string outPath, string size, string format) { return true; });
        Assert.Equal(2, list.Count);
        // originals and thumbnails are paired by their position in the list
        Assert.EndsWith("txAffe", list.GetThumbnailAtIndex(0));
        // Removing at the current position drops Affe, and Zebra moves to index 0.
        list.RemoveAtCurrentPosition();
        Assert.Equal(1, list.Count);
        Assert.EndsWith("txZebra", list.GetThumbnailAtIndex(0));
    }

    [Fact]
    public void DecryptingAFolderNeedsTheRightPassPhrase()
    {
        string folder = Path.Combine(TestArchive.Bin, "crypt");
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "bild.txt");
        File.WriteAllText(file + Encrypter.CryptExtension, "Inhalt");
        // The file is encrypted with "geheim", so only that passphrase should give back the plain
        // file.
        Encrypter.EncryptFile(file + Encrypter.CryptExtension, "geheim", true);

        // A wrong passphrase must not produce the decrypted file.
        DlgTransferMain.DecryptFolder(folder, "falsch", false);
        Assert.False(File.Exists(file));

        DlgTransferMain.DecryptFolder(folder, "geheim", false);
        Assert.Equal("Inhalt", File.ReadAllText(file));
    }
}
