/*
 * These xUnit tests drive Form1 end to end. Each test empties the trial record in the registry,
 * repeats Main's start-up step and shows the form. It then clicks buttons by name with
 * PerformClick and pumps messages after each click so that the handlers run. Board state is read
 * from each hole's BackColor and from the counter labels' text. Modal windows (the rules, the
 * register dialog and message boxes) go through Dialog, which acts on them from a timer while they
 * block. The tests share the registry and the open-forms list, so parallel runs are turned off.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeeGame.Tests
{
	/// <summary>
	/// Drives Form1 as Main starts it, through the controls in form.Controls, on the registry that
	/// MONO_REGISTRY_PATH points at.
	/// </summary>
	public class GameTests
	{
		/// <summary>
		/// These are the 15 hole buttons: the letter is the row, A to E, and the digit is the place
		/// in that row, so row n has n holes.
		/// </summary>
		static readonly string[] Holes = { "btnA1", "btnB1", "btnB2", "btnC1", "btnC2", "btnC3", "btnD1",
			"btnD2", "btnD3", "btnD4", "btnE1", "btnE2", "btnE3", "btnE4", "btnE5" };

		/// <summary>
		/// Empties the trial record; refuses to touch a registry that is not the test's own.
		/// </summary>
		static RegistryKey EmptyRegistry()
		{
			// The assert throws before anything is deleted, so an unset variable cannot lead to
			// edits in a real registry.
			Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH")), "set MONO_REGISTRY_PATH to a temporary folder");
			// The key is opened writable because the delete below needs write access.
			RegistryKey software = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
			// With false, a missing key is not an error, as on the first test run.
			software.DeleteSubKeyTree("ALBETIA", false);
			return software;
		}

		/// <summary>
		/// What Main does before Application.Run, then the form shown.
		/// </summary>
		static Form1 Start()
		{
			// CanTry's result is ignored. After an empty registry it leaves the trial record that
			// the first test finds through Stored.
			if(Registeration.IsRegistered() == false)
				Registeration.CanTry();
			Form1 form = new Form1();
			// The form is opened with Show rather than ShowDialog, so the test keeps control.
			// DoEvents lets pending messages be handled before any assertion.
			form.Show();
			Application.DoEvents();
			return form;
		}

		static Form1 StartTrial()
		{
			EmptyRegistry();
			return Start();
		}

		/// <summary>
		/// Controls[name] searches only the form's direct children and returns null for an unknown
		/// name.
		/// </summary>
		static Control Get(Form form, string name)
		{
			return form.Controls[name];
		}

		/// <summary>
		/// Names are clicked in order. For example, "btnA1", "btnC1", "btnA1" empties A1, picks C1
		/// and then jumps C1 into A1.
		/// </summary>
		static void Click(Form form, params string[] names)
		{
			foreach(string name in names)
			{
				((Button)Get(form, name)).PerformClick();
				Application.DoEvents();
			}
		}

		static string Stored()
		{
			// OpenSubKey returns null when the key is absent, so this line throws in that case,
			// and it returns null when only the value is missing.
			return (string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ALBETIA\TeeGame").GetValue("Encrypted");
		}

		/// <summary>
		/// ShowDialog and MessageBox.Show are modal: runs open, and act from a WinForms Timer on the
		/// form that opens meanwhile. A form that act leaves open is closed, with Abort.
		/// </summary>
		static Form Dialog(Action open, Action<Form> act)
		{
			Form seen = null;
			// The number of forms open beforehand is also the index at which the new modal form
			// will appear.
			int count = Application.OpenForms.Count;
			using(Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					// Tick still fires while the modal window runs its own message loop. Until
					// that window shows up, the timer just keeps polling.
					if(Application.OpenForms.Count <= count)
						return;
					// The timer stops before act runs, so an act that opens a nested Dialog, with
					// its own timer, cannot re-enter this handler.
					timer.Stop();
					seen = Application.OpenForms[count];
					act(seen);
					// Setting DialogResult on a modal form left open ends its ShowDialog, so open
					// returns and the test cannot hang. Abort marks that case for the assertions.
					if(seen.Visible && seen.DialogResult == DialogResult.None)
						seen.DialogResult = DialogResult.Abort;
				};
				timer.Start();
				open();
			}
			// The result is null if no new form appeared before open returned.
			return seen;
		}

		static Form Warning(Form form, string name)
		{
			// The click is expected to raise a message box, which is closed at once. A null result
			// means no warning appeared.
			return Dialog(delegate { Click(form, name); }, delegate(Form box) { box.Close(); });
		}

		[Fact]
		public void FirstStartRecordsTheTrialAndOpensAFullBoard()
		{
			using(Form1 form = StartTrial())
			{
				Assert.NotNull(Stored());
				foreach(string hole in Holes)
				{
					Assert.True(Get(form, hole).Enabled);
					Assert.Equal(Color.Cyan, Get(form, hole).BackColor);
				}
				Assert.Equal("Moves: 0", Get(form, "label1").Text);
				Assert.Equal("Pegs: 15", Get(form, "label3").Text);
				Assert.Equal("Select a tee to be removed...", Get(form, "label2").Text);
				Assert.Equal("&UnRegistered-13 days left...", Get(form, "btnUnReg").Text);
			}
		}

		[Fact]
		public void FirstClickEmptiesTheHole()
		{
			using(Form1 form = StartTrial())
			{
				Click(form, "btnA1");
				// Black marks the hole emptied by the first click.
				Assert.Equal(Color.Black, Get(form, "btnA1").BackColor);
				Assert.Equal("Pegs: 14", Get(form, "label3").Text);
			}
		}

		[Fact]
		public void JumpRemovesThePegInBetween()
		{
			using(Form1 form = StartTrial())
			{
				// A1 is emptied, then C1 is picked and jumps two steps up the diagonal over B1
				// into A1. B1 and C1 turn Brown, and A1 turns DarkBlue as the starting hole that
				// now holds a peg again. That is one move and 13 pegs.
				Click(form, "btnA1", "btnC1", "btnA1");
				Assert.Equal(Color.Brown, Get(form, "btnB1").BackColor);
				Assert.Equal(Color.Brown, Get(form, "btnC1").BackColor);
				Assert.Equal(Color.DarkBlue, Get(form, "btnA1").BackColor);
				Assert.Equal("Moves: 1", Get(form, "label1").Text);
				Assert.Equal("Pegs: 13", Get(form, "label3").Text);
			}
		}

		[Fact]
		public void RefusedMovesChangeNothing()
		{
			using(Form1 form = StartTrial())
			{
				Click(form, "btnA1");
				// C2 has no hole two steps away.
				Form box = Warning(form, "btnC2");
				// The warning box carries the caption Error.
				Assert.Equal("Error", box.Text);
				Assert.Equal(Color.Cyan, Get(form, "btnC2").BackColor);
				// C3 can jump to A1, but B1 is neither empty nor two steps away.
				Click(form, "btnC3");
				Assert.Equal(Color.Brown, Get(form, "btnC3").BackColor);
				Assert.NotNull(Warning(form, "btnB1"));
				Assert.Equal(Color.Cyan, Get(form, "btnC3").BackColor);
				Assert.Equal(Color.Cyan, Get(form, "btnB1").BackColor);
				Assert.Equal(Color.Black, Get(form, "btnA1").BackColor);
				Assert.Equal("Moves: 0", Get(form, "label1").Text);
				Assert.Equal("Pegs: 14", Get(form, "label3").Text);
				// The next click picks a jumping peg again.
				Click(form, "btnC3", "btnA1");
				Assert.Equal(Color.Brown, Get(form, "btnB2").BackColor);
				Assert.Equal("Moves: 1", Get(form, "label1").Text);
				// An empty hole cannot jump, even with a peg (C3) beside it and an empty hole (D4) beyond.
				Click(form, "btnE5", "btnC3");
				Assert.NotNull(Warning(form, "btnB2"));
				Assert.Equal(Color.Brown, Get(form, "btnB2").BackColor);
				// Twelve pegs shows that the refused pick of B2 changed no count.
				Assert.Equal("Pegs: 12", Get(form, "label3").Text);
			}
		}

		[Fact]
		public void ResetRefillsTheBoard()
		{
			using(Form1 form = StartTrial())
			{
				Click(form, "btnA1", "btnC1", "btnA1", "btnReset");
				foreach(string hole in Holes)
					Assert.Equal(Color.Cyan, Get(form, hole).BackColor);
				Assert.Equal("Moves: 0", Get(form, "label1").Text);
				Assert.Equal("Pegs: 15", Get(form, "label3").Text);
				// After Reset the next click empties a hole again instead of picking a peg.
				Click(form, "btnE5");
				Assert.Equal(Color.Black, Get(form, "btnE5").BackColor);
				Assert.Equal("Pegs: 14", Get(form, "label3").Text);
			}
		}

		[Fact]
		public void CloseClosesTheForm()
		{
			using(Form1 form = StartTrial())
			{
				Click(form, "btnClose");
				Assert.False(form.Visible);
			}
		}

		[Fact]
		public void HowToPlayShowsTheRulesAndClosesWithItsButton()
		{
			using(Form1 form = StartTrial())
			{
				string rules = null;
				// button1 opens the rules dialog modally, and the act reads the label and presses
				// OK from inside the timer.
				Form dialog = Dialog(delegate { Click(form, "button1"); }, delegate(Form d)
				{
					rules = Get(d, "lblRules").Text;
					Click(d, "btnOK");
				});
				Assert.IsType<How2Play>(dialog);
				Assert.Contains("15 holes in five rows", rules);
				Assert.Contains("two steps away", rules);
				Assert.Contains("DarkBlue", rules);
				// A result other than Abort means OK's own Close ended the dialog.
				Assert.NotEqual(DialogResult.Abort, dialog.DialogResult);
			}
		}

		[Fact]
		public void RegisterRefusesAnEmptyAndAWrongCode()
		{
			using(Form1 form = StartTrial())
			{
				// The record is saved here so it can be compared after the failed attempts.
				string trial = Stored();
				Form empty = null, wrong = null;
				bool stayedOpen = false;
				Form dialog = Dialog(delegate { Click(form, "btnUnReg"); }, delegate(Form reg)
				{
					empty = Warning(reg, "btnOK");
					// The trial record itself decrypts, but not to a registration.
					Get(reg, "txtCode").Text = trial;
					wrong = Warning(reg, "btnOK");
					// This is measured inside the act, before Cancel, to show that both warnings
					// left the dialog open.
					stayedOpen = reg.Visible && reg.DialogResult == DialogResult.None;
					Click(reg, "btnCancel");
				});
				Assert.IsType<Register>(dialog);
				Assert.NotNull(empty);
				Assert.NotNull(wrong);
				Assert.True(stayedOpen);
				Assert.NotEqual(DialogResult.Abort, dialog.DialogResult);
				// The failed attempts left the stored record unchanged.
				Assert.Equal(trial, Stored());
				Assert.False(Registeration.IsRegistered());
				Assert.True(Get(form, "btnUnReg").Visible);
			}
		}

		[Fact]
		public void RegisterTakesNoCodeThatFailsToDecodeOrDecrypt()
		{
			EmptyRegistry();
			Registeration.CanTry();
			string trial = Stored();
			Assert.False(Registeration.Register("not a code"));
			// Neither string may be accepted or change the stored record.
			Assert.False(Registeration.Register(Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 })));
			Assert.Equal(trial, Stored());
		}

		[Fact]
		public void ExpiredTrialOpensLocked()
		{
			RegistryKey software = EmptyRegistry();
			// Reflection reads Registeration's private static key and iv so that the test can
			// encrypt a record itself. Renaming those fields breaks this test.
			FieldInfo key = typeof(Registeration).GetField("key", BindingFlags.NonPublic | BindingFlags.Static);
			FieldInfo iv = typeof(Registeration).GetField("iv", BindingFlags.NonPublic | BindingFlags.Static);
			// The date is two days in the past, written as a short date in the current culture.
			string past = lorreza.CryptEx.EncryptString(DateTime.Now.AddDays(-2).ToShortDateString(),
				(byte[])key.GetValue(null), (byte[])iv.GetValue(null));
			// The cipher string is turned back into its bytes and saved as Base64 under the value
			// that Stored reads.
			software.CreateSubKey(@"ALBETIA\TeeGame").SetValue("Encrypted", Convert.ToBase64String(lorreza.CryptEx.StringToByteArray(past)));

			// Start is used here instead of StartTrial, so the forged record is kept.
			using(Form1 form = Start())
			{
				foreach(string hole in Holes)
				{
					// Every hole is disabled and grey.
					Assert.False(Get(form, hole).Enabled);
					Assert.Equal(Color.DarkGray, Get(form, hole).BackColor);
				}
				Assert.False(Get(form, "btnReset").Enabled);
				Assert.Equal("Unregistered...", Get(form, "btnUnReg").Text);
				Assert.Equal("Please register this product!", Get(form, "label2").Text);
			}
		}
	}
}
