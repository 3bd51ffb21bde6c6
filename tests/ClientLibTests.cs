/*
 * Drives CDZClientlib's FPGA-setting, comment, start and state calls against a SimulatedModule
 * mounted at each test's own I/O number, then checks both the library's results and what the
 * module holds afterwards. Mount puts a fresh module at that number, so no test sees another's
 * writes; the refusal tests preset system-area words directly, which runs no command.
 */
using System;
using GalleRex.Elvivia;
using Stubs.Module;
using Xunit;

namespace FlexUnitTool.Tests
{
    /// <summary>CDZClientlib's device operations against the simulated module, one I/O number per test.</summary>
    public class ClientLibTests
    {
        /// <summary>
        /// The same seed always gives the same words, and Next(0x10000) spans the full 16-bit range
        /// 0..0xFFFF.
        /// </summary>
        private static ushort[] Words(int count, int seed)
        {
            var random = new Random(seed);
            var words = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                words[i] = (ushort) random.Next(0x10000);
            }
            return words;
        }

        [Fact]
        public void FpgaSettingWrittenIsReadBack()
        {
            SimulatedModule module = SimulatedModule.Mount(0x100);
            var lib = new CDZClientlib();
            ushort[] image = Words(2500, 1), pattern = Words(0x2014, 2);
            int com = -1;

            Assert.Equal(0u, lib.SetDataForFPGA(0x100, 1, image, pattern, ref com));
            Assert.Equal(0, com);
            var read = new ushort[image.Length];
            var read2 = new ushort[pattern.Length];
            Assert.Equal(0u, lib.GetDataAddressingForSystemArea(0x100, 0x2a00, ref read));
            Assert.Equal(0u, lib.GetDataAddressingForSystemArea(0x100, 0x5a10, ref read2));
            Assert.Equal(image, read);
            Assert.Equal(pattern, read2);
            // 0x5a0e/0x5a0f are the tool-ID words that command 0x100 fills and command 0x101
            // clears, so zero means the library disconnected after writing.
            Assert.Equal(0, module.SystemArea[0x5a0e] | module.SystemArea[0x5a0f]); // session closed
        }

        [Fact]
        public void CommentBlocksComeBackWithTheirCrcAndAChangedWordIsCaught()
        {
            SimulatedModule module = SimulatedModule.Mount(0x110);
            var lib = new CDZClientlib();
            ushort[] comments = Words(0x1000 + 100, 3);
            int com = -1;

            Assert.Equal(0u, lib.SetCommentData(0x110, comments, ref com));
            Assert.Equal(0, com);
            // Command 0x51 refuses a block of more than 0x1000 words, so 0x1000 + 100 words cannot
            // be stored in fewer than two blocks.
            Assert.Equal(2, module.CommentBlocks.Count);
            var read = new ushort[2 * 0x1000];
            Assert.Equal(0u, lib.GetCommentData(0x110, ref read, ref com));
            Assert.Equal(0, com);
            Assert.Equal(comments, new ArraySegment<ushort>(read, 0, 0x1000 + 100));

            // A stored block begins with the four-word header [words, block No, CRC low, CRC
            // high], so index 4 + 50 flips bit 0 of data word 50 of the second block while its
            // stored CRC keeps the written value.
            module.CommentBlocks[1][4 + 50] ^= 1;
            Assert.Equal(0u, lib.GetCommentData(0x110, ref read, ref com));
            Assert.Equal(0xfffd, com);
        }

        [Fact]
        public void OlderUnitRunsWithoutSessionAndReportsItsStateThroughTheCpu()
        {
            SimulatedModule module = SimulatedModule.Mount(0x130);
            // A fresh module holds 2 and 3 in the unit-info words 0x5a00/0x5a01; writing 1 to the
            // second makes it the older unit of this test.
            module.SystemArea[0x5a01] = 1;
            var lib = new CDZClientlib();
            int com = -1, running = -1;

            Assert.Equal(0u, lib.StartFPGA(0x130, ref com));
            Assert.Equal(0, com);
            Assert.Equal(1u, module.Inputs[4]);
            Assert.Equal(0u, lib.GetStateFPGA(0x130, ref running));
            Assert.Equal(1, running);
        }

        [Fact]
        public void BusyMailboxIsRefusedWithoutRunningTheCommand()
        {
            SimulatedModule module = SimulatedModule.Mount(0x150);
            // State 1 with command 0x21 already in the mailbox makes the module look busy; a
            // direct array write runs nothing.
            module.SystemArea[0x800] = 1;
            module.SystemArea[0x801] = 0x21;
            var lib = new CDZClientlib();
            int com = -1, running = -1;

            Assert.Equal(0u, lib.StartFPGA(0x150, ref com));
            Assert.Equal(0xfffe, com);
            lib.GetStateFPGA(0x150, ref running);
            Assert.Equal(0, running);
        }

        [Fact]
        public void ConnectionHeldByAnotherToolIsRefused()
        {
            SimulatedModule module = SimulatedModule.Mount(0x160);
            // Another tool's ID, 0x7fff1234, sits in the tool-ID words; command 0x100 answers any
            // other nonzero ID with result 2 and leaves these words as they are.
            module.SystemArea[0x5a0e] = 0x1234;
            module.SystemArea[0x5a0f] = 0x7fff;
            var lib = new CDZClientlib();
            int com = 0, running = -1;

            Assert.Equal(0u, lib.StartFPGA(0x160, ref com));
            Assert.NotEqual(0, com);
            lib.GetStateFPGA(0x160, ref running);
            Assert.Equal(0, running);
            Assert.Equal(0x1234, module.SystemArea[0x5a0e]);
        }
    }
}
