/*
 * Opens page setup from the menu with a scripted dialog and checks how margins and orientation
 * travel between the form's fields and the dialog. The form holds hundredths of an inch, while the
 * dialog shows millimetres.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace TELLELOR.Tests {
	public class Job08SeiteEinrichtenTest {
		/// <summary>Seite einrichten über das Menü; bedienen sieht den Dialog, knopf schließt ihn.</summary>
		static void Einrichten(Hauptform f, Action<PageSetupDialog> bedienen, string knopf) {
			Gui.ImDialog<PageSetupDialog>(d => {
				bedienen(d);
				Gui.Klick(d, knopf);
			});
			Gui.Rufe(f, "mnuDateiSeiteEinrichten_Click", null, null);
		}

		static string Links(PageSetupDialog d) {
			return Gui.Feld<TextBox>(d, "textbox_left").Text;
		}

		[Fact]
		public void RaenderBleibenBeiOk_GetipptesWirdGespeichert_AbbrechenAendertNichts() {
			Gui.MitHauptform(f => {
				Gui.Setze(f, "nRandLinks", 25);
				List<string> gezeigt = new List<string>();
				// Three OK round trips in a row: 25 hundredths show as 6 mm each time, and the
				// stored margin may drift by rounding but stays within 23 to 25.
				for (int i = 0; i < 3; i++) Einrichten(f, d => gezeigt.Add(Links(d)), "button_ok");
				Assert.Equal(new[] { "6", "6", "6" }, gezeigt);      // 25/100 Zoll = 6,35 mm, in ganzen mm
				int links = Gui.Feld<int>(f, "nRandLinks");
				Assert.InRange(links, 23, 25);
				Assert.Equal(15, Gui.Feld<int>(f, "nRandOben"));

				Einrichten(f, d => {
					Gui.Feld<TextBox>(d, "textbox_left").Text = "15";
					Gui.Feld<RadioButton>(d, "radio_landscape").Checked = true;
				}, "button_ok");
				// 15 mm is 59.06 hundredths of an inch, stored as 59; choosing landscape clears
				// bHochFormat.
				Assert.Equal(59, Gui.Feld<int>(f, "nRandLinks"));      // 15 mm in 1/100 Zoll
				Assert.False(Gui.Feld<bool>(f, "bHochFormat"));
				Assert.NotEqual("", Gui.Feld<string>(f, "strPapierGroesse"));

				Einrichten(f, d => {
					gezeigt.Add(Links(d));
					Gui.Feld<TextBox>(d, "textbox_left").Text = "40";
				}, "button_cancel");
				Assert.Equal("15", gezeigt[3]);
				Assert.Equal(59, Gui.Feld<int>(f, "nRandLinks"));
				Assert.False(Gui.Feld<bool>(f, "bHochFormat"));
			});
		}
	}
}
