/*
 * Prints the list through the menu path and inspects the output in one of two ways: a PostScript
 * file read back as text with Ghostscript, or page images from a preview controller whose ink
 * bands are counted. The tests cover a single page, printing the selection, splitting into pages,
 * a page range, and a narrow page that drops the category column.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace TELLELOR.Tests {
	public class Job09DruckenTest {
		static string[] Filme(int n) {
			string[] z = new string[n];
			// For i = 4 this gives 'Film 04|4|2|Kat04|||', with T-Nr. being i % 3 + 1.
			for (int i = 1; i <= n; i++) z[i - 1] = string.Format("Film {0:00}|{0}|{1}|Kat{0:00}|||", i, i % 3 + 1);
			return z;
		}

		/// <summary>
		/// Drucken wie über das Menü. Der Druckdialog wird über einstellen bedient, der Ausdruck als
		/// PostScript-Datei abgefangen (der Statusdialog des Programms fragt nach ihrem Namen) und mit
		/// Ghostscript als Text gelesen. Liefert die Zeilen "DVD-Nr. T-Nr. Titel Kategorie" und die Seitenzahl.
		/// </summary>
		internal static List<string> Drucke(Hauptform f, Action<PrintDialog> einstellen, out int seiten) {
			PrintDocument doc = Gui.Feld<PrintDocument>(f, "printDoc");
			string dir = Gui.TempOrdner(), ps = Path.Combine(dir, "druck.ps");
			// At the start of each run, sets doc to print to a file in the temp folder rather than
			// to a printer.
			doc.BeginPrint += (s, e) => {
				doc.PrinterSettings.PrintToFile = true;
				doc.PrinterSettings.PrintFileName = Path.Combine(dir, "vorlauf.ps");
			};
			Gui.WaehleDatei(ps);
			Gui.ImDialog<PrintDialog>(pd => {
				einstellen(pd);
				Gui.Feld<CheckBox>(pd, "chkbox_print").Checked = false;
				Gui.Klick(pd, "accept_button");
			});
			Gui.Rufe(f, "Drucken");
			Assert.True(File.Exists(ps), "kein Ausdruck");
			// Takes the page count from the PostScript %%Pages: comment; int.Parse throws if that
			// comment is missing.
			seiten = int.Parse(Regex.Match(File.ReadAllText(ps), @"%%Pages: (\d+)").Groups[1].Value);
			// txtwrite renders the PostScript as plain text on standard output. The output is read
			// to the end before waiting, so the pipe cannot fill up and block the process.
			Process p = Process.Start(new ProcessStartInfo("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=txtwrite -sOutputFile=- \"" + ps + "\"") {
				UseShellExecute = false, RedirectStandardOutput = true });
			string text = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			List<string> zeilen = new List<string>();
			foreach (string z in text.Split('\n'))
				if (z.Contains("Film")) zeilen.Add(Regex.Replace(z.Trim(), @"\s+", " "));
			return zeilen;
		}

		/// <summary>Drucken wie über das Menü, aber in eine Vorschau (PreviewPrintController); liefert die Seitenbilder.</summary>
		internal static PreviewPageInfo[] DruckeVorschau(Hauptform f, Action<PrintDialog> einstellen) {
			PrintDocument doc = Gui.Feld<PrintDocument>(f, "printDoc");
			// Renders the pages into images in memory instead of sending them to a printer.
			PreviewPrintController vorschau = new PreviewPrintController();
			doc.PrintController = vorschau;
			Gui.ImDialog<PrintDialog>(pd => {
				einstellen(pd);
				Gui.Klick(pd, "accept_button");
			});
			Gui.Rufe(f, "Drucken");
			return vorschau.GetPreviewPageInfo();
		}

		/// <summary>Zählt die Textzeilen einer Seite: Tintenbänder in der DVD-Nr.-Spalte des Textbereichs.</summary>
		static int Zeilen(PreviewPageInfo seite, Rectangle text) {
			Bitmap bild = (Bitmap)seite.Image;
			int baender = 0;
			bool imBand = false;
			// Walks the rows of the text area. A row counts as ink when any of its first 39 pixels
			// has brightness below 0.5, and each switch from blank to ink starts a new band, that
			// is, one printed line.
			for (int y = text.Top; y < Math.Min(text.Bottom, bild.Height); y++) {
				bool tinte = false;
				for (int x = text.Left; x < text.Left + 39 && !tinte; x++)
					tinte = bild.GetPixel(x, y).GetBrightness() < 0.5f;
				if (tinte && !imBand) baender++;
				imBand = tinte;
			}
			return baender;
		}

		static Hauptform Liste(Hauptform f, int n) {
			Gui.LadeListe(f, new string[0], Filme(n));
			return f;
		}

		/// <summary>
		/// Matches the printed column order DVD-Nr., T-Nr., title, category; i = 7 gives '7 2 Film
		/// 07 Kat07'.
		/// </summary>
		static string Erwartet(int i) {
			return string.Format("{0} {1} Film {0:00} Kat{0:00}", i, i % 3 + 1);
		}

		[Fact]
		public void VierEintraege_EineSeiteMitAllenSpaltenNebeneinander() {
			Gui.MitHauptform(f => {
				int seiten;
				List<string> zeilen = Drucke(Liste(f, 4), pd => Gui.Feld<RadioButton>(pd, "radio_all").Checked = true, out seiten);
				Assert.Equal(1, seiten);
				Assert.Equal(new[] { Erwartet(1), Erwartet(2), Erwartet(3), Erwartet(4) }, zeilen);
			});
		}

		[Fact]
		public void AuswahlImDruckdialog_DrucktDieAusgewaehltenZeilen() {
			Gui.MitHauptform(f => {
				Liste(f, 10);
				f.listView.Items[2].Selected = true;
				f.listView.Items[6].Selected = true;
				List<string> fragen = new List<string>();
				Gui.Antworte(DialogResult.Yes, fragen);
				int seiten;
				List<string> zeilen = Drucke(f, pd => Gui.Feld<RadioButton>(pd, "radio_sel").Checked = true, out seiten);
				Assert.Contains("Nur diese Auswahl drucken?", fragen[0]);
				Assert.Equal(new[] { Erwartet(3), Erwartet(7) }, zeilen);
			});
		}

		[Fact]
		public void MehrereSeiten_JedeZeileGenauEinmal() {
			Gui.MitHauptform(f => {
				PreviewPageInfo[] seiten = DruckeVorschau(Liste(f, 74), pd => Gui.Feld<RadioButton>(pd, "radio_all").Checked = true);
				int n = Gui.Feld<int>(f, "nZeilenProSeite");
				Rectangle text = Textbereich(f, n);
				// Ceiling division: with n = 50 this expects 2 pages, holding 50 and 24 lines.
				Assert.Equal((74 + n - 1) / n, seiten.Length);
				int summe = 0;
				for (int i = 0; i < seiten.Length; i++) {
					int z = Zeilen(seiten[i], text);
					Assert.Equal(Math.Min(n, 74 - i * n), z);
					summe += z;
				}
				Assert.Equal(74, summe);
			});
		}
		[Fact]
		public void Seitenbereich_DrucktNurDieseSeiten() {
			Gui.MitHauptform(f => {
				PreviewPageInfo[] seiten = DruckeVorschau(Liste(f, 150), pd => {
					Gui.Feld<RadioButton>(pd, "radio_pages").Checked = true;
					Gui.Feld<TextBox>(pd, "txtFrom").Text = "2";
					Gui.Feld<TextBox>(pd, "txtTo").Text = "2";
				});
				int n = Gui.Feld<int>(f, "nZeilenProSeite");
				// Ensures page 2 is full, so it must hold exactly n lines.
				Assert.True(2 * n < 150);
				Assert.Single(seiten);
				Assert.Equal(n, Zeilen(seiten[0], Textbereich(f, n)));
				// After page 2 the page counter stands at 3, one past the last printed page.
				Assert.Equal(3, Gui.Feld<int>(f, "nDruckSeite"));
			});
		}

		[Fact]
		public void SchmaleSeite_OhneKategoriespalte_NichtsHinterDemTitel() {
			Gui.MitHauptform(f => {
				Gui.Setze(f, "nRandRechts", 50);
				// The left margin is paper width minus 50 minus 530, so the line is 530 wide and
				// the category position 503.7 no longer fits.
				Gui.Setze(f, "nRandLinks", Gui.Feld<PrintDocument>(f, "printDoc").DefaultPageSettings.PaperSize.Width - 50 - 530);   // Zeilenbreite 530: die Kategorie ab 503,7 passt nicht mehr
				PreviewPageInfo[] seiten = DruckeVorschau(Liste(f, 4), pd => Gui.Feld<RadioButton>(pd, "radio_all").Checked = true);
				Rectangle text = Textbereich(f, Gui.Feld<int>(f, "nZeilenProSeite"));
				Assert.Equal(4, Zeilen(seiten[0], text));
				// Scanning from 505 onward must find no ink, so nothing was drawn to the right of
				// the title.
				text.X += 505;
				Assert.Equal(0, Zeilen(seiten[0], text));
			});
		}

		/// <summary>Der Zeilenbereich einer Seite, wie printDoc_PrintPage ihn aus den Seitenrändern berechnet.</summary>
		static Rectangle Textbereich(Hauptform f, int n) {
			PageSettings ps = Gui.Feld<PrintDocument>(f, "printDoc").DefaultPageSettings;
			Margins m = ps.Margins;
			float h = Gui.Feld<float>(f, "fZeilenHoehe");
			// Inflate with a negative height cuts 1.5 line heights off both the top and the bottom
			// of the margin rectangle.
			return Rectangle.Round(RectangleF.Inflate(new RectangleF(m.Left, m.Top, ps.Bounds.Width - m.Left - m.Right,
			                                                         ps.Bounds.Height - m.Top - m.Bottom), 0, -1.5f * h));
		}
	}
}
