/*
 * Runs the real Form1 the way a user would. WindowTests gives each test a temp folder that is also
 * the current directory, and a window with a.chain already open. Its helpers set a text box and
 * then validate, which fires the Validated handlers; click a menu item by its shortcut; and close
 * message boxes from a timer while an action runs. StartTests runs Module1.Main with file
 * arguments. A timer inside that message loop closes message boxes and hands the visible windows
 * to a script, which must close all of them so that Main returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ChainEditor;
using Xunit;

/// <summary>
/// The main window, created and joined to Document as the program does it, under Xvfb.
/// </summary>
public unsafe class WindowTests : IDisposable
{
	protected readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
	/// <summary>
	/// The current directory is process-wide, so it is saved here and restored in Dispose.
	/// </summary>
	private readonly string cwd = Environment.CurrentDirectory;
	private Form1 form;

	public WindowTests()
	{
		File.WriteAllText(Path.Combine(dir, "a.chain"), DocumentTests.Chain);
		// The Form1 constructor roots its document at the current directory, so that directory has
		// to be set before newForm.
		Environment.CurrentDirectory = dir;
		form = Form1.newForm();
		Assert.Equal(1, form.openfile("a.chain"));
	}

	public void Dispose()
	{
		form.Close();
		// Closing the last window ends the message loop: this one returns at once.
		Application.Run();
		Environment.CurrentDirectory = cwd;
		Directory.Delete(dir, true);
	}

	private Control field(string name)
	{
		// The search includes children because field boxes sit on tab pages; buildFields names
		// each box after its key.
		return form.Controls.Find(name, true)[0];
	}

	private string rows()
	{
		return string.Join(" ", form.presets.Items.Cast<string>());
	}

	private string selected()
	{
		return string.Join(",", form.presets.SelectedIndices.Cast<int>());
	}

	private double amplitudeOf(int row)
	{
		// The address of the parameter serves as a one-row selection.
		return Module1.doc_amplitudechildren(form.document.doc, &row, 1);
	}

	/// <summary>
	/// Runs the action, closing each message box it shows; returns their texts.
	/// </summary>
	public static List<string> messages(Action action)
	{
		List<string> shown = new List<string>();
		// The Windows Forms timer ticks on the UI thread, and the modal loop of a message box
		// still dispatches its ticks, so the tick can close the box and let the action go on.
		Timer timer = new Timer { Interval = 20 };
		timer.Tick += delegate { closeMessages(shown); };
		timer.Start();
		action();
		timer.Dispose();
		return shown;
	}

	public static void closeMessages(List<string> shown)
	{
		// The type name and the "msgbox_text" field belong to Mono's message box. ToList copies
		// the list first, so closing a box does not change OpenForms while it is being enumerated.
		foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
		{
			shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
			box.Close();
			// Mono leaves a closed message box undisposed; its finalizer would fail at exit.
			box.BeginInvoke((Action)box.Dispose);
		}
	}

	/// <summary>
	/// The menu item that the shortcut belongs to is clicked.
	/// </summary>
	public static void press(Form1 window, Keys keys)
	{
		// Single throws unless exactly one menu item has the shortcut. PerformClick runs the
		// item's handler without routing any keys.
		window.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(menu => menu.DropDownItems.Cast<ToolStripMenuItem>())
			.Single(item => item.ShortcutKeys == keys).PerformClick();
	}

	/// <summary>
	/// The text box gets the text and is left, as a user types and tabs away.
	/// </summary>
	private void type(string name, string text)
	{
		field(name).Text = text;
		// ValidateChildren raises Validated on the boxes, which starts applyText or
		// applyRepeatChain.
		form.ValidateChildren();
	}

	private void select(params int[] rows)
	{
		// Each of these calls raises SelectedIndexChanged, and each reloads the fields.
		form.presets.ClearSelected();
		foreach (int row in rows)
			form.presets.SetSelected(row, true);
	}

	[Fact]
	public void selectingRowsLoadsWhatTheyShare()
	{
		// The selection 0,2 comes from the selected= line in the file.
		Assert.Equal("0,2", selected());
		select(0, 1);
		Assert.Equal("Edits above will affect the following 2 child presets: Alpha, Beta", field("selection").Text);
		// Alpha and Beta share amplitude 10, but their names differ and their gate1 values are 0
		// and 1, so the name is blank and the check box is indeterminate.
		Assert.Equal(("10", "", CheckState.Indeterminate), (field("amplitude").Text, field("name").Text, ((CheckBox)field("gate1")).CheckState));
		Assert.True(field("amplitude").Enabled);
		Assert.Equal(("3 presets", "Total run time: 0:14:30", "2"), (field("count").Text, field("runtime").Text, field("repeatchain").Text));
		select();
		Assert.Equal("No child presets selected", field("selection").Text);
		// With no rows selected the whole chain loads, with amplitude blank because it is mixed,
		// and the field pages are disabled.
		Assert.Equal(("", "0"), (field("amplitude").Text, field("duty").Text));
		Assert.False(field("amplitude").Enabled);
		Assert.False(field("gate1").Enabled);
	}

	[Fact]
	public void editingFieldsReachesTheSelectedPresets()
	{
		type("amplitude", "3.5");
		type("freqmin1", "4");
		type("name", "Zed");
		// CheckBox has no PerformClick, so OnClick is invoked to raise Click. AutoCheck is off,
		// and the handler sets gate1 to 1 because the box showed unchecked.
		typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field("gate1"), new object[] { EventArgs.Empty });
		((RadioButton)field("out2subtract")).PerformClick();
		int* sel = stackalloc int[] { 0, 2 };
		Doc* doc = form.document.doc;
		Assert.Equal((3.5, 4, 1, 1, 0), (Module1.doc_amplitudechildren(doc, sel, 2), Module1.doc_freqmin1children(doc, sel, 2),
			Module1.doc_gate1children(doc, sel, 2), Module1.doc_out2subtractchildren(doc, sel, 2), Module1.doc_out2followchildren(doc, sel, 2)));
		Assert.Equal(("Zed Beta Zed", "0,2"), (rows(), selected()));
		Assert.Equal(10, amplitudeOf(1));
		// Blank text leaves the presets unchanged, and "abc" is refused with one message before
		// the box reloads to 3.5.
		type("amplitude", "");
		Assert.Equal(3.5, amplitudeOf(0));
		Assert.Single(messages(() => type("amplitude", "abc")));
		Assert.Equal((3.5, "3.5"), (amplitudeOf(0), field("amplitude").Text));
		// Repeat 3 times the single pass of 7:15 gives 21:45.
		type("repeatchain", "3");
		Assert.Equal(("3", "Total run time: 0:21:45"), (field("repeatchain").Text, field("runtime").Text));
	}

	[Fact]
	public void openRefusesMissingFileAndFileWithoutPresets()
	{
		File.WriteAllText("empty.chain", "repeatchain=3\n");
		int missing = 1, empty = 1;
		List<string> shown = messages(() =>
		{
			missing = form.openfile("missing.chain");
			empty = form.openfile("empty.chain");
		});
		Assert.Equal((0, 0), (missing, empty));
		Assert.Equal("cannot open missing.chain: No such file or directory", shown[0]);
		Assert.Contains("empty.chain", shown[1]);
		Assert.Equal("Alpha Beta Gamma", rows());
	}

	[Fact]
	public void importAddsAfterTheSelectionAndReportsUnreadableFiles()
	{
		File.WriteAllText("bare.txt", "amplitude=3\n");
		select(0);
		// The import goes after the selected row 0, so only the new row 1 ends up selected; the
		// missing file is skipped with one message.
		List<string> shown = messages(() => form.importfiles(new[] { "bare.txt", "missing.chain" }));
		Assert.Contains("missing.chain", Assert.Single(shown));
		Assert.Equal(("Alpha bare Beta Gamma", "1", "4 presets"), (rows(), selected(), field("count").Text));
	}

	[Fact]
	public void copyCutAndPasteThroughTheClipboard()
	{
		// Copy uses the loaded selection 0,2, and pasting after row 1 selects the two new rows 2
		// and 3. Cutting rows 0 and 1 puts Beta on the clipboard. A copy with nothing selected
		// leaves the clipboard alone.
		press(form, Keys.Control | Keys.C);
		Assert.Contains("name=Gamma", Clipboard.GetText());
		select(1);
		press(form, Keys.Control | Keys.V);
		Assert.Equal(("Alpha Beta Alpha Gamma Gamma", "2,3"), (rows(), selected()));
		select(0, 1);
		press(form, Keys.Control | Keys.X);
		Assert.Equal("Alpha Gamma Gamma", rows());
		Assert.Contains("name=Beta", Clipboard.GetText());
		select();
		press(form, Keys.Control | Keys.C);
		Assert.Contains("name=Beta", Clipboard.GetText());
		Clipboard.SetText("no presets here");
		Assert.Contains("no [preset]", Assert.Single(messages(() => press(form, Keys.Control | Keys.V))));
		Assert.Equal("Alpha Gamma Gamma", rows());
	}

	[Fact]
	public void moveSelectAllAndDelete()
	{
		// From 0,2, Gamma moves up past Beta while row 0 stays at the edge, and the selection
		// becomes 0,1. Moving down then shifts both rows, giving Beta Alpha Gamma with selection
		// 1,2.
		press(form, Keys.Alt | Keys.Up);
		Assert.Equal(("Alpha Gamma Beta", "0,1"), (rows(), selected()));
		press(form, Keys.Alt | Keys.Down);
		Assert.Equal(("Beta Alpha Gamma", "1,2"), (rows(), selected()));
		press(form, Keys.Control | Keys.A);
		Assert.Equal("0,1,2", selected());
		Assert.Equal("Edits above will affect the following 3 child presets: Beta, Alpha, Gamma", field("selection").Text);
		press(form, Keys.Delete);
		Assert.Equal(("", "0 presets"), (rows(), field("count").Text));
	}

	[Fact]
	public void undoAndRedoRestoreRowsAndSelection()
	{
		select(1);
		type("name", "Zed");
		select(2);
		// Undo restores the selection saved with the edit (1), and redo restores the selection
		// that was current at the undo (2).
		press(form, Keys.Control | Keys.Z);
		Assert.Equal(("Alpha Beta Gamma", "1"), (rows(), selected()));
		press(form, Keys.Control | Keys.Y);
		Assert.Equal(("Alpha Zed Gamma", "2"), (rows(), selected()));
	}

	[Fact]
	public void saveAsThenSave()
	{
		form.saveas("b.chain");
		Assert.Equal("b.chain", form.Text);
		Assert.Contains("selected=0,2", File.ReadAllText("b.chain"));
		select(1);
		type("comment", "kept");
		// The document now has a file name, so Ctrl+S saves without a dialog.
		press(form, Keys.Control | Keys.S);
		Assert.Contains("comment=kept", File.ReadAllText("b.chain"));
		// A path through folders that do not exist fails with one message.
		Assert.Single(messages(() => form.saveas(Path.Combine("no", "such", "dir.chain"))));
	}

	[Fact]
	public void focusedTextBoxKeepsItsEditKeys()
	{
		select(0);
		TextBox comment = (TextBox)field("comment");
		comment.Text = "abc";
		// A focused text box takes the edit shortcuts, so the rows and their selection stay as
		// they were.
		form.ActiveControl = comment;
		press(form, Keys.Control | Keys.A);
		Assert.Equal((3, "0"), (comment.SelectionLength, selected()));
		press(form, Keys.Control | Keys.C);
		Assert.Equal("abc", Clipboard.GetText());
		press(form, Keys.Delete);
		Assert.Equal(("", "Alpha Beta Gamma"), (comment.Text, rows()));
		press(form, Keys.Control | Keys.V);
		Assert.Equal("abc", comment.Text);
	}
}

/// <summary>
/// The start job: Module1.Main with chain files as arguments, its message loop on this thread.
/// </summary>
public unsafe class StartTests : IDisposable
{
	private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
	private readonly string cwd = Environment.CurrentDirectory;

	public StartTests()
	{
		File.WriteAllText(Path.Combine(dir, "a.chain"), DocumentTests.Chain);
		File.WriteAllText(Path.Combine(dir, "b.chain"), "[preset]\nname=Solo\ntime=10\n");
		Environment.CurrentDirectory = dir;
	}

	public void Dispose()
	{
		Environment.CurrentDirectory = cwd;
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Runs Main while a timer acts as the user: it closes message boxes and, once the windows
	/// are up, hands them to the script, which returns true when it has closed them all.
	/// </summary>
	private static (int, List<string>) start(string[] args, int windows, Func<List<Form1>, bool> script)
	{
		List<string> shown = new List<string>();
		bool done = false;
		// The flag keeps the script from running twice, because the tick keeps firing until Main's
		// loop ends.
		Timer timer = new Timer { Interval = 20 };
		timer.Tick += delegate
		{
			WindowTests.closeMessages(shown);
			List<Form1> open = Application.OpenForms.OfType<Form1>().Where(f => f.Visible).ToList();
			if (!done && open.Count == windows)
				done = script(open);
		};
		timer.Start();
		// Main returns once the last window closes, since Form1.OnFormClosed then calls
		// Application.Exit.
		int result = Module1.Main(args);
		timer.Dispose();
		Assert.True(done);
		return (result, shown);
	}

	[Fact]
	public void oneWindowPerFileThatOpened()
	{
		List<string> seen = null;
		Document first = null;
		(int result, List<string> shown) = start(new[] { "a.chain", "missing.chain", "b.chain" }, 2, open =>
		{
			// Title, row count, selection and run time are recorded while both windows are open.
			seen = open.Select(f => f.Text + " " + f.presets.Items.Count + " " + string.Join(",", f.presets.SelectedIndices.Cast<int>())
				+ " " + f.Controls.Find("runtime", true)[0].Text).ToList();
			WindowTests.press(open[0], Keys.Control | Keys.N);
			Assert.Equal(3, Application.OpenForms.OfType<Form1>().Count(f => f.Visible));
			first = open[0].document;
			open[0].Close();
			// Closing a window is expected to leave its document's pointer null.
			Assert.True(first.doc == null);
			open[1].Close();
			Application.OpenForms.OfType<Form1>().Single(f => f.Visible).Close();
			return true;
		});
		Assert.Equal(0, result);
		Assert.Equal("cannot open missing.chain: No such file or directory", Assert.Single(shown));
		// missing.chain opens no window and shows one message. b.chain has no selected= line, so
		// its selection is empty, and its single preset runs 0:00:10.
		Assert.Equal(new[] { "a.chain 3 0,2 Total run time: 0:14:30", "b.chain 1  Total run time: 0:00:10" }, seen);
	}

	[Fact]
	public void blankWindowWhenEveryFileFailed()
	{
		string title = null;
		(int result, List<string> shown) = start(new[] { "missing.chain" }, 1, open =>
		{
			title = open[0].Text + " " + open[0].presets.Items.Count;
			open[0].Close();
			return true;
		});
		// When every file fails, a blank window still opens, titled ChainEditor and with no rows.
		Assert.Equal(("ChainEditor 0", 1), (title, shown.Count));
	}
}
