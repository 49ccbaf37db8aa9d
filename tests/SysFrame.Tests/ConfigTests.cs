using System.Collections;
using System.Collections.Generic;
using SYSCommon;
using SYSCommon.VO.CommonVO;
using Xunit;

namespace SysFrame.Tests
{
    [Collection("SysFrame")]
    public class ConfigTests
    {
        [Fact]
        public void PasswordRules_TakeLengthFromSettingsAndNeedLettersAndDigits()
        {
            Config.NewPaswordMinLength = 8;
            Config.PaswordMaxLength = 16;
            Assert.True(Config.FnIsDigitOrLetter("abc12345"));
            Assert.False(Config.FnIsDigitOrLetter("12345678"));
            Assert.False(Config.FnIsDigitOrLetter("abcdefgh"));
            Assert.False(Config.FnIsDigitOrLetter("abc1234"));
            Assert.False(Config.FnIsDigitOrLetter("abc123456789012345"));
            Assert.False(Config.FnIsDigitOrLetter("abc1234_"));

            Assert.True(Config.ValidateFundPassword("135790"));
            Assert.False(Config.ValidateFundPassword("13579"));
            Assert.False(Config.ValidateFundPassword("13579a"));
        }
    }
}
