/*
 * Tests CsThread's progress, pause and command values, which it stores and reads back as integers
 * under integer keys, and CmptObj's paint rectangle for each component kind.
 */
using System.Collections.Generic;
using System.Drawing;
using CsMod;
using Xunit;

namespace VPTool.Tests
{
    public class CsModTests
    {
        [Fact]
        public void CsThreadRunCountsProgressAndEndsAtHundred()
        {
            var thread = new CsThread();

            thread.run();
            // Starting from 0, one run advances NOTI by 10 and leaves the command at NOP. From 90,
            // one more run reaches 100 and the command becomes END.
            Assert.Equal(10, thread.readDta((int)ConstDef.en_f.NOTI));
            Assert.Equal((int)ConstDef.EnumCmd.NOP, thread.readDta((int)ConstDef.en_f.CMD));

            thread.writeDta((int)ConstDef.en_f.NOTI, 90);
            thread.run();
            Assert.Equal((int)ConstDef.EnumCmd.END, thread.readDta((int)ConstDef.en_f.CMD));
        }

        [Fact]
        public void CsThreadPauseSetsTheIdleKeyThatStopsTheCaptureSteps()
        {
            var thread = new CsThread();

            thread.pause();
            Assert.Equal((int)ConstDef.EnumCmd.END, thread.readDta((int)enCmdType.ctPut));
            thread.resume();
            Assert.Equal((int)ConstDef.EnumCmd.NOP, thread.readDta((int)enCmdType.ctPut));

            // a key that nobody wrote has no value yet
            Assert.Throws<KeyNotFoundException>(() => thread.readDta((int)enCmdType.ctSet));
            // cmd stores its value under nIdxWorkingType, not under the ctSet key.
            thread.cmd((int)enCmdType.ctSet, 0);
            Assert.Equal(0, thread.readDta(ConstDef.nIdxWorkingType));
        }

        [Fact]
        public void CmptObjPaintAreaFollowsTheComponentKind()
        {
            var rect = new Rectangle(10, 20, 412, 36);
            var cmpt = new CmptObj();

            cmpt.m_nType = (int)EnumCmptType.Chk;
            // The check box is 14 x 14, 4 px in from the left and centred vertically: 20 + (36 -
            // 14) / 2 = 31.
            Assert.Equal(new Rectangle(14, 31, 14, 14), cmpt.getRectPaint(rect));
            cmpt.m_nType = (int)EnumCmptType.Btn;
            // The button keeps the full height and insets 4 px on each side: 412 - 8 = 404.
            Assert.Equal(new Rectangle(14, 20, 404, 36), cmpt.getRectPaint(rect));
            cmpt.m_nType = (int)EnumCmptType.Color;
            Assert.Equal(new Rectangle(158, 20, 36, 36), cmpt.getRectPaint(rect));
            cmpt.m_nType = (int)EnumCmptType.Edit;
            Assert.Equal(new Rectangle(158, 20, 250, 36), cmpt.getRectPaint(rect));

            // setCurStat returns true only when the state changes, so setting Press a second time
            // returns false.
            Assert.True(cmpt.setCurStat(ConstDef.nStat_Press));
            Assert.False(cmpt.setCurStat(ConstDef.nStat_Press));
        }
    }
}
