/*
 * Times wait.exe with a millisecond argument, expecting at least that long, exit code 0 and no
 * output. A non-number instead prints the parse error text, still with exit code 0.
 */
using System.Diagnostics;
using Xunit;

namespace Konsole.Tests
{
    public class WaitTests
    {
        [Fact]
        public void Wartet_die_angegebene_Zeit()
        {
            var uhr = Stopwatch.StartNew();
            var (code, ausgabe) = Lauf.Starte("wait.exe", "1500");
            // The stopwatch also covers mono startup, so only a lower bound is checked.
            Assert.True(uhr.ElapsedMilliseconds >= 1500, "nur " + uhr.ElapsedMilliseconds + " ms gewartet");
            Assert.Equal(0, code);
            Assert.Equal("", ausgabe);
        }

        [Fact]
        public void Keine_Zahl_gibt_die_Meldung_aus_statt_zu_warten()
        {
            var (code, ausgabe) = Lauf.Starte("wait.exe", "abc");
            Assert.Equal(0, code);
            // Equal rather than Contains: the output is exactly this message, with no trailing
            // newline.
            Assert.Equal("Input string was not in a correct format.", ausgabe);
        }
    }
}
