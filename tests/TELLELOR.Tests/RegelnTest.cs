/*
 * Checks the small rules underneath the jobs: category cleanup, number formatting, duplicate
 * checks on titles and numbers, and the word trimming used when searching titles.
 */
using System.Collections;
using System.IO;
using Xunit;

namespace TELLELOR.Tests {
	/// <summary>Regeln, auf denen die Jobs ruhen: Kategorien, Nummernformate, Doppelprüfungen, Wortsuche.</summary>
	public class RegelnTest {
		[Fact]
		public void PruefeKategorien_SortiertUndEntferntDoppelte() {
			Gui.MitHauptform(f => {
				// Unsorted and with repeats: "Krimi" three times, "Western" twice.
				f.Kategorie = new ArrayList { "Krimi", "Western", "Krimi", "Drama", "Western", "Krimi" };
				f.PruefeKategorien();
				Assert.Equal(new object[] { "Drama", "Krimi", "Western" }, f.Kategorie.ToArray());
			});
		}

		[Fact]
		public void Nummern_NurZiffernRechtsbuendigBegrenzt() {
			Gui.MitHauptform(f => {
				// Non-digits are dropped and the digits are right-aligned to width 4, so "CD 0005"
				// becomes "   5"; "0" turns into "   1".
				Assert.Equal("   5", Gui.Rufe(f, "SpNrFormatieren", "CD 0005"));
				Assert.Equal("3456", Gui.Rufe(f, "SpNrFormatieren", "123456"));   // letzte vier Ziffern
				Assert.Equal("   1", Gui.Rufe(f, "SpNrFormatieren", "0"));
				// Title numbers use width 3, so only the last three digits survive: "1234" becomes
				// "234".
				Assert.Equal("234", Gui.Rufe(f, "TiNrFormatieren", "1234"));
				Assert.Equal("  1", Gui.Rufe(f, "TiNrFormatieren", "T-0"));
			});
		}

		[Fact]
		public void Doppelpruefungen_TitelDvdNrUndTitelNr() {
			Gui.MitHauptform(f => {
				// Two films share DVD 17 with title numbers 1 and 2.
				Gui.LadeListe(f, new string[0], "Alien|17|1||||", "Aliens|17|2||||");
				Assert.False(f.FilmtitelOk("Alien"));
				Assert.True(f.FilmtitelOk("Alien 3"));
				// "0017" still counts as the taken number 17.
				Assert.False(f.DVDNrOk("0017"));
				Assert.True(f.DVDNrOk("18"));
				Assert.False(f.TitelNrOk("17", "2"));
				Assert.True(f.TitelNrOk("17", "3"));
				Assert.True(f.TitelNrOk("18", "1"));
				Assert.Equal("  3", f.NaechsteTitelNr("17"));
				// DVD 1 is unused, so the lowest free number is 1 rather than 18.
				Assert.Equal(1, f.NaechsteFreieDVDNr());
			});
		}

		[Fact]
		public void Wortsuche_ErstesWortUndKleineWoerter() {
			Gui.MitHauptform(f => {
				Assert.Equal("Pate II", Gui.Rufe(f, "EntferneErstesWort", "Der Pate II"));
				// A hyphen also ends the first word, but it stays at the front of the rest. A
				// single word leaves an empty string.
				Assert.Equal("-Man 2", Gui.Rufe(f, "EntferneErstesWort", "Spider-Man 2"));
				Assert.Equal("Man 2", Gui.Rufe(f, "EntferneErstesWort", "-Man 2"));
				Assert.Equal("", Gui.Rufe(f, "EntferneErstesWort", "Alien"));
				// Words written in lower case are dropped, while capitalised words and numbers
				// stay.
				Assert.Equal("Lord", Gui.Rufe(f, "EntferneKleineWoerter", "der kleine Lord"));
				Assert.Equal("2001", Gui.Rufe(f, "EntferneKleineWoerter", "von 2001"));
				Assert.Equal("Pate", Gui.Rufe(f, "EntferneKleineWoerter", "Pate"));
			});
		}
	}
}
