/*
 * Exercises the help tools end to end against real files in a temporary directory: pinyin
 * initials, zipping of single files and of directories with the matching unzip calls, and base64
 * string conversion of files and streams with and without compression. xUnit builds a new instance
 * for each test, so each test gets its own directory from the constructor, and Dispose deletes
 * that directory with everything inside. The failure cases check that a cut-off archive raises an
 * error. They then reopen every file involved exclusively, which proves that all handles were
 * released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BudgetCenter.HelpTools;
using Xunit;

namespace BudgetCompile.Tests
{
    public class HelpToolsTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in the name keeps directories from parallel or repeated runs apart.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "helptools-" + Guid.NewGuid().ToString("N"));

        public HelpToolsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The recursive delete removes any archives and extracted files the test left behind.
            Directory.Delete(_dir, true);
        }

        private static byte[] Content(int size)
        {
            // The bytes are deterministic and vary, so a round trip can be compared byte for byte.
            // For example, i = 40 gives 280 % 251 = 29.
            return Enumerable.Range(0, size).Select(i => (byte)(i * 7 % 251)).ToArray();
        }

        [Fact]
        public void PinyinInitialsOfChineseText()
        {
            Assert.Equal("YSBZ", new HZToFirstSpell().getSpells("预算编制"));
            // Only Chinese characters are replaced by their initials, while the Latin letter and
            // the digit pass through unchanged.
            Assert.Equal("XMa1", new HZToFirstSpell().getSpells("项目a1"));
        }

        [Fact]
        public void ZipFileThenUnZipFileGivesTheContentBack()
        {
            string src = Path.Combine(_dir, "budget.txt");
            File.WriteAllBytes(src, Content(50000));

            string zip = new ZipClass().ZipFile(src, ".bgz");
            // The archive takes the source's name with its extension replaced by the one given, so
            // budget.txt becomes budget.bgz.
            Assert.Equal(Path.Combine(_dir, "budget.bgz"), zip);
            // Deleting the source means the file checked below can only have been rebuilt from the
            // archive, including its .txt name.
            File.Delete(src);

            string outfile = new UnZipClass().UnZipFile(zip, ".bgz");
            Assert.Equal(src, outfile);
            Assert.Equal(Content(50000), File.ReadAllBytes(outfile));
        }

        [Fact]
        public void UnZipFileRefusesAnotherExtensionAndZipFileAMissingFile()
        {
            string src = Path.Combine(_dir, "a.txt");
            File.WriteAllText(src, "x");
            string zip = new ZipClass().ZipFile(src, ".zip");
            var ex = Assert.Throws<InvalidDataException>(() => new UnZipClass().UnZipFile(zip, ".bgz"));
            // The exact message text is part of what callers see, so the test pins it down.
            Assert.Equal("文件类型不正确", ex.Message);
            Assert.Throws<FileNotFoundException>(() => new ZipClass().ZipFile(Path.Combine(_dir, "none.txt"), ".zip"));

            File.WriteAllBytes(src, Content(50000)); // a cut-off archive: the error, and both files let go
            byte[] cut = File.ReadAllBytes(new ZipClass().ZipFile(src, ".zip"));
            // Keeping only the first half of the archive's bytes makes it unreadable partway
            // through.
            File.WriteAllBytes(zip, cut.Take(cut.Length / 2).ToArray());
            Assert.ThrowsAny<Exception>(() => new UnZipClass().UnZipFile(zip, ".zip"));
            // Opening with FileShare.None succeeds only when no other handle is open, so this
            // fails if the failed unzip kept the archive open.
            File.Open(zip, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            // The unzip writes to a.txt, so this checks that the partly written output was closed
            // as well.
            File.Open(src, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        [Fact]
        public void ZipFileMainZipsADirectoryAndUnZipExtractsIt()
        {
            string src = Path.Combine(_dir, "src");
            Directory.CreateDirectory(src);
            File.WriteAllBytes(Path.Combine(src, "one.dat"), Content(3000));
            File.WriteAllText(Path.Combine(src, "two.txt"), "两个文件");
            string zip = Path.Combine(_dir, "all.zip");
            new ZipClass().ZipFileMain(new[] { src, zip });

            string outdir = Path.Combine(_dir, "out");
            // The output directory is passed with a trailing separator.
            new UnZipClass().UnZip(new[] { zip, outdir + Path.DirectorySeparatorChar });
            Assert.Equal(Content(3000), File.ReadAllBytes(Path.Combine(outdir, "one.dat")));
            Assert.Equal("两个文件", File.ReadAllText(Path.Combine(outdir, "two.txt")));

            byte[] cut = File.ReadAllBytes(zip); // a cut-off archive: the error, and both files let go
            File.WriteAllBytes(zip, cut.Take(cut.Length / 2).ToArray());
            Assert.ThrowsAny<Exception>(() => new UnZipClass().UnZip(new[] { zip, outdir + Path.DirectorySeparatorChar }));
            File.Open(zip, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            File.Open(Path.Combine(outdir, "one.dat"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FileToStringAndBackWithProgress(bool zip)
        {
            string src = Path.Combine(_dir, "in.bin");
            byte[] data = Content(120 * 1024);
            File.WriteAllBytes(src, data);
            var help = new FileHelp();
            var messages = new List<string>();
            // Progress text is raised through this event during conversion and is collected for
            // the check below.
            help.CalculateMsgArrived += (s, m) => messages.Add(m);

            long size;
            string text = help.FileContentToString(src, out size, zip);
            Assert.Equal(data.Length, size);
            if (!zip) Assert.Equal(data, Convert.FromBase64String(text)); // the file's bytes, no more

            string dst = Path.Combine(_dir, "out.bin");
            help.StringToFile(dst, size, text, zip);
            Assert.Equal(data, File.ReadAllBytes(dst));
            // At least one progress message reports a size in KB.
            Assert.Contains(messages, m => m.EndsWith("KB"));

            if (zip) return; // a size larger than the content writes the content and ends
            // This runs on a task so that a call which never returns fails the five-second Wait
            // instead of hanging the test run.
            var larger = System.Threading.Tasks.Task.Run(() => help.StringToFile(dst, size + 5, text, false));
            Assert.True(larger.Wait(5000));
            Assert.Equal(data, File.ReadAllBytes(dst));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StreamToStringAndBack(bool zip)
        {
            byte[] data = Encoding.UTF8.GetBytes(new string('预', 5000));
            var help = new FileHelp();
            // The capacity of 64 KB exceeds the 15000 bytes written, so the check shows that only
            // the written bytes are converted.
            var ms = new MemoryStream(64 * 1024); // its buffer is larger than its data
            ms.Write(data, 0, data.Length);
            string text = help.StreamContentToString(ms, zip);
            // The 15000 bytes would be 20000 base64 characters uncompressed, but 5000 repeats of
            // one character compress far below that. The result is therefore shorter only when zip
            // is true.
            Assert.Equal(zip, text.Length < data.Length);
            MemoryStream back = help.StringToMemoryStream(text, zip);
            Assert.Equal(data, back.ToArray());

            if (!zip) return; // an archive without entries gives an empty stream
            var empty = new MemoryStream();
            // Closing a ZipOutputStream that was never written to produces a valid archive with no
            // entries.
            new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(empty).Close();
            Assert.Equal(0, help.StringToMemoryStream(Convert.ToBase64String(empty.ToArray()), true).Length);
        }
    }
}
