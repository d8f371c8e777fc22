/*
 * Tests the loaded settings: function numbers read from the shipped EirtConfig.xml, reloading from
 * another file, page labels and tips, and a broken file. XmlGrobal.Load changes static settings
 * that every test reads, which is why the assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using COM.Message;
using COM.Model;
using COM.XmlOperate;
using Galriro.SpotSale.T2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Path to the config file copied beside the test assembly. Tests reload it to restore the
        /// settings they change.
        /// </summary>
        private static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "EirtConfig.xml");

        [Fact]
        public void FunctionNumbersComeFromTheShippedFileButTwoAreFixed()
        {
            Assert.Equal(300602, T2FuncCons.QueryHold);
            Assert.Equal(300626, T2FuncCons.QueryWhreceiptToStockAmount);
            Assert.Equal(305658, T2FuncCons.SubmitIntime);
            Assert.Equal(300612, T2FuncCons.QueryHistoryOrder);
        }

        [Fact]
        public void ReloadedValueIsSeenOnTheNextRead()
        {
            string path = Path.GetTempFileName();
            // The copy changes QueryHold by plain text replacement, so it only works while the
            // shipped file writes the attribute exactly as QueryHold="300602".
            File.WriteAllText(path, File.ReadAllText(Shipped).Replace("QueryHold=\"300602\"", "QueryHold=\"311111\""));
            try
            {
                // After Load, the next read of T2FuncCons.QueryHold must already give the new
                // number.
                XmlGrobal.Load(path);
                Assert.Equal(311111, T2FuncCons.QueryHold);
            }
            finally
            {
                // The shipped file is reloaded in finally so that later tests see 300602 even if
                // the assertion above fails.
                XmlGrobal.Load(Shipped);
                File.Delete(path);
            }
            Assert.Equal(300602, T2FuncCons.QueryHold);
        }

        [Fact]
        public void LabelsAndTipsComeFromTheirParts()
        {
            var buy = IniOperate.GetPagePartList(enumBizType.HigherTrade, "Buy");
            Assert.Equal("买入", IniOperate.GetContentStr(buy, "BtnSubmit"));
            // An unknown key gives an empty string, a page with no part gives null, and a null
            // part list also gives an empty string.
            Assert.Equal("", IniOperate.GetContentStr(buy, "NoSuchKey"));
            Assert.Null(IniOperate.GetPagePartList(enumBizType.HigherTrade, "Sell"));
            Assert.Equal("", IniOperate.GetContentStr(null, "Code"));
            Assert.Equal("全部", IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmountAll"));
            Assert.Equal("请先选择一条挂牌记录",
                IniOperate.GetDisplaySetting("TipBase", "MustSelect1Record", enumBizType.XML_ORDRANSACT_ENTRUSTRATERULE));
        }

        [Fact]
        public void BrokenFileRaisesFormatErrorAndKeepsTheLoadedSettings()
        {
            string path = Path.GetTempFileName();
            // The XML is cut off, so parsing it must fail.
            File.WriteAllText(path, "<Eirt><EirtConfig>");
            try
            {
                var ex = Assert.Throws<ErrorMessage>(() => XmlGrobal.Load(path));
                Assert.Equal(ErrorMessage.Err_Format, ex.Message);
            }
            finally
            {
                File.Delete(path);
            }
            // MsgInfo still holding its shipped value shows that a failed Load leaves the earlier
            // settings in place.
            Assert.Equal("提示信息", EirtConfig.MsgInfo);
        }
    }
}
