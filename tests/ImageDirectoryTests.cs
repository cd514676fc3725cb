/*
 * Exercises ImageDirectory against real files in a fresh temporary folder that each test instance
 * creates and deletes recursively on disposal. Loading from one image's path collects the image
 * files beside it regardless of extension case, selects that file, clamps Next and Prev at the
 * ends, and reports nothing to browse for a lone image or a missing folder.
 */
using System;
using System.IO;
using System.Linq;
using PictureWindow.Model;
using Xunit;

namespace PictureWindow.Tests
{
    public class ImageDirectoryTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ImageDirectoryTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string Touch(string name)
        {
            string path = Path.Combine(_folder, name);
            // Empty files are enough, because the listing tested here depends on names and
            // extensions, not on content.
            File.WriteAllBytes(path, new byte[0]);
            return path;
        }

        [Fact]
        public void SetDirectoryKeepsImagesOfAnyCaseAndWalksToEachEnd()
        {
            string png = Touch("a.png");
            string jpg = Touch("b.JPG");
            Touch("notes.txt");

            var directory = new ImageDirectory();
            directory.SetDirectory(png);

            Assert.True(directory.HasItems);
            // Both sides are sorted because the tests do not fix the order of Items.
            Assert.Equal(new[] { png, jpg }.OrderBy(p => p), directory.Items.OrderBy(p => p));
            Assert.Equal(directory.Items.IndexOf(png), directory.SelectIndex);

            string first = directory.Items[0];
            string last = directory.Items[1];
            directory.SelectIndex = 0;
            Assert.True(directory.HasNext());
            Assert.Equal(last, directory.Next());
            Assert.False(directory.HasNext());
            // At the last item, Next returns that item again instead of moving past the end. Prev
            // below does the same at the first item.
            Assert.Equal(last, directory.Next());
            Assert.Equal(first, directory.Prev());
            Assert.Equal(first, directory.Prev());
        }

        [Fact]
        public void SingleImageOrMissingFolderIsNothingToBrowse()
        {
            string png = Touch("only.png");
            Touch("other.bmp");

            var directory = new ImageDirectory();
            directory.SetDirectory(png);
            Assert.True(directory.HasItems);

            File.Delete(Path.Combine(_folder, "other.bmp"));
            directory.SetDirectory(png);
            // A single remaining image still appears in Items but does not count as something to
            // browse.
            Assert.False(directory.HasItems);
            Assert.Equal(new[] { png }, directory.Items);

            directory.SetDirectory(Path.Combine(_folder, "missing", "a.png"));
            Assert.False(directory.HasItems);
            Assert.Empty(directory.Items);
        }
    }
}
