using RenroTec.Entity;
using Xunit;

namespace RenroTec.Tests
{
    public class FixSizeQueueTests
    {
        [Fact]
        public void KeepsTheNewestItemsInOrder()
        {
            // Five items into capacity three drop 1 and 2 from the front, so oldest-first order
            // remains.
            var queue = new FixSizeQueue<int>(3);
            for (int i = 1; i <= 5; i++)
            {
                queue.Enqueue(i);
            }
            Assert.Equal(new[] { 3, 4, 5 }, queue.ToArray());
        }

        [Fact]
        public void ZeroLengthQueueKeepsJustTheNewestItem()
        {
            // Capacity zero still keeps one item, and each enqueue replaces it.
            var queue = new FixSizeQueue<string>(0);
            queue.Enqueue("first");
            queue.Enqueue("second");
            Assert.Equal(new[] { "second" }, queue.ToArray());
        }
    }
}
