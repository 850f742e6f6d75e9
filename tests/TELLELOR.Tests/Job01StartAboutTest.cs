/*
 * Starts the main form the way the program does and answers the About box shown on first paint,
 * once agreeing and once declining. It then checks whether the main window is still running and
 * what was stored in the registry.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TELLELOR.Tests {
	public class Job01StartAboutTest {
		// Startet wie Main: Application.Run(new Hauptform()); die About-Box kommt beim ersten Paint.
		static Hauptform Starte(bool einverstanden, out bool aboutGezeigt, out bool laeuftNachAbout) {
			Hauptform f = null;
			bool gezeigt = false, laeuft = false;
			Gui.Sta(() => {
				// Removing the settings key makes this a first start, so the About box appears and
				// the status bar shows no saved values.
				Registry.CurrentUser.DeleteSubKeyTree(Gui.RegSchluessel, false);
				f = new Hauptform();
				Gui.Wenn<dlgBoxAbout>(d => {
					gezeigt = true;
					Assert.Equal("Version 1.10", d.lblVersion.Text);
					if (einverstanden) d.rbtnEinverstanden.Checked = true;
					else Gui.Feld<RadioButton>(d, "rbtnNichtEinverstanden").Checked = true;
					Gui.Klick(d, "btnOK");
					// Nach dem Dialog: läuft das Hauptfenster noch?
					Timer t = new Timer { Interval = 500 };
					t.Tick += (s, e) => { t.Stop(); laeuft = f.Visible; f.Close(); };
					t.Start();
				});
				Application.Run(f);
			});
			aboutGezeigt = gezeigt;
			laeuftNachAbout = laeuft;
			return f;
		}

		[Fact]
		public void EinverstandenLaeuftWeiter_NichtEinverstandenEndet() {
			bool gezeigt, laeuft;
			Hauptform f = Starte(true, out gezeigt, out laeuft);
			Assert.True(gezeigt);
			Assert.True(laeuft);
			Assert.True(f.bLizenzOK);
			Assert.Equal("Einträge: 0", Gui.Feld<StatusBarPanel>(f, "sBPEintraege").Text);       // erster Start: keine Platzhalter
			Assert.Equal("Höchste DVD-Nr.: 0", Gui.Feld<StatusBarPanel>(f, "sBPHoechsteSpNr").Text);

			f = Starte(false, out gezeigt, out laeuft);
			Assert.True(gezeigt);
			Assert.False(laeuft);          // Application.Exit hat das Programm vor dem Timer beendet
			Assert.False(f.bLizenzOK);
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey(Gui.RegSchluessel))
				Assert.False(System.Convert.ToBoolean(k.GetValue("LizenzOK")));
		}
	}
}
