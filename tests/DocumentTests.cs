/*
 * Calls the native chain-document functions directly, with no window. Each test gets its own temp
 * folder holding a.chain, written from Chain, and a document rooted in that folder, so bare file
 * names such as "a.chain" resolve there. The tests read and change fields, rows, undo history,
 * clipboard text, imports, saves and run time, and check the counts returned and the messages
 * written into caller-owned error buffers. Parallel runs are off for the whole assembly, because
 * the window tests change the process-wide current directory. Dispose frees the document before it
 * deletes the folder.
 */
using System;
using System.IO;
using ChainEditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The native document library, called through Module1's externs as the window calls them.
/// </summary>
public unsafe class DocumentTests : IDisposable
{
	/// <summary>
	/// The preset times are 5:00, 1:30 and 0:45, which sum to 7:15, and repeatchain=2 doubles that
	/// to 14:30. Alpha and Beta share amplitude 10 while Gamma has 7.5, only Beta sets gate1, and
	/// only Gamma has a comment, so reads across rows can return either a shared or a mixed value.
	/// </summary>
	public const string Chain = "repeatchain=2\nselected=0,2\n[preset]\nname=Alpha\ntime=0:05:00\namplitude=10\n"
		+ "[preset]\nname=Beta\ntime=1:30\namplitude=10\ngate1=1\n[preset]\nname=Gamma\ntime=45\namplitude=7.5\ncomment=third\n";

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a fresh folder named by a new
	/// GUID.
	/// </summary>
	private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
	private Doc* doc;

	public DocumentTests()
	{
		File.WriteAllText(Path.Combine(dir, "a.chain"), Chain);
		doc = Module1.doc_new(Module1.fn(dir));
	}

	public void Dispose()
	{
		Module1.doc_free(doc);
		Directory.Delete(dir, true);
	}

	private int open(Doc* target, string file, out string err)
	{
		sbyte* buf = stackalloc sbyte[256];
		// No selection is passed, so the document keeps the one it reads from the file; the result
		// is 1 on success and 0 on failure, with the message left in buf.
		int ok = Module1.doc_openfile(target, Module1.fn(file), buf, 256, null, 0);
		err = new string(buf);
		return ok;
	}

	private string names()
	{
		string all = "";
		DocEnum* names = Module1.doc_enum_names(doc);
		sbyte* name;
		// The enumeration ends when enum_next returns null, and enum_free must run afterwards.
		while ((name = (sbyte*)Module1.enum_next(names)) != null)
			all += new string(name) + " ";
		Module1.enum_free(names);
		return all.Trim();
	}

	[Fact]
	public void editAcrossSelectionAndMixedValues()
	{
		Assert.Equal(1, open(doc, "a.chain", out _));
		int[] rows = { 0, 2 };
		fixed (int* sel = rows)
		{
			// When rows 0 and 2 differ (10 against 7.5), a double reads NaN, text reads "", and an
			// int reads int.MinValue. An empty selection reads the same way; n=1 reads only row 0.
			Assert.True(double.IsNaN(Module1.doc_amplitudechildren(doc, sel, 2)));
			Assert.Equal(10, Module1.doc_amplitudechildren(doc, sel, 1));
			Assert.Equal("", new string(Module1.doc_namechildren(doc, sel, 2)));
			Assert.Equal(int.MinValue, Module1.doc_gate1(doc));
			Assert.Equal(0, Module1.doc_gate1children(doc, sel, 2));
			Assert.True(double.IsNaN(Module1.doc_amplitudechildren(doc, null, 0)));
			Assert.Equal(int.MinValue, Module1.doc_gate1children(doc, null, 0));

			// The setter returns the number of presets it changed: 2 at first, then 0 once both
			// already hold 5.
			Assert.Equal(2, Module1.doc_setamplitude(doc, 5, sel, 2));
			Assert.Equal(0, Module1.doc_setamplitude(doc, 5, sel, 2));
			Assert.Equal(5, Module1.doc_amplitudechildren(doc, sel, 2));
			// The whole-chain value stays mixed because Beta still has 10.
			Assert.True(double.IsNaN(Module1.doc_amplitude(doc)));
			Assert.Equal(2, Module1.doc_setcomment(doc, Module1.fn("x"), sel, 2));
			Assert.Equal("x", new string(Module1.doc_commentchildren(doc, sel, 2)));
			Assert.Equal(0, Module1.doc_setname(doc, Module1.fn("y"), null, 0));
		}
	}

	[Fact]
	public void openRefusesMissingFileAndFileWithoutPresets()
	{
		// A failed open leaves the blank document untouched: repeat count 1, no file name, nothing
		// to undo.
		Assert.Equal(0, open(doc, "x.chain", out string err));
		Assert.Equal("cannot open x.chain: No such file or directory", err);
		File.WriteAllText(Path.Combine(dir, "empty.chain"), "repeatchain=3\n");
		Assert.Equal(0, open(doc, "empty.chain", out err));
		Assert.Contains("empty.chain", err);
		Assert.Equal(1, Module1.doc_repeatchain(doc));
		Assert.Equal("", new string(Module1.doc_filename(doc)));
		Assert.Equal(0, Module1.doc_canundo(doc));
	}

	[Fact]
	public void movesKeepRowsPackedAtEitherEdge()
	{
		File.WriteAllText(Path.Combine(dir, "five.chain"), "[preset]\nname=A\n[preset]\nname=B\n[preset]\nname=C\n[preset]\nname=D\n[preset]\nname=E\n");
		open(doc, "five.chain", out _);
		fixed (int* up = new[] { 0, 1, 4 }, down = new[] { 2, 4 })
		{
			// Rows 0 and 1 are already at the top edge and stay there, and only E moves up (A B C
			// E D). Then D stays at the bottom and C moves down past E. Moving up {0,1} alone
			// returns 0.
			Assert.Equal(1, Module1.doc_move_up(doc, up, 3));
			Assert.Equal("A B C E D", names());
			Assert.Equal(1, Module1.doc_move_down(doc, down, 2));
			Assert.Equal("A B E C D", names());
			Assert.Equal(0, Module1.doc_move_up(doc, up, 2));
		}
	}

	[Fact]
	public void undoRedoRestoreChainAndSelection()
	{
		open(doc, "a.chain", out _);
		fixed (int* first = new[] { 0 }, second = new[] { 1 })
		{
			Module1.doc_setname(doc, Module1.fn("Zed"), first, 1);
			// Undo is given the current selection {1}, and appstate returns the selection saved
			// with the edit, {0}. Redo then restores {1}, the selection that was current at the
			// undo.
			Assert.Equal(1, Module1.doc_undo(doc, second, 1));
			int n, count, canundo, canredo;
			int* sel = Module1.doc_appstate(doc, &n, &count, &canundo, &canredo);
			Assert.Equal((1, 0, 3, 1, 1), (n, sel[0], count, canundo, canredo));
			Assert.Equal("Alpha Beta Gamma", names());
			Assert.Equal(1, Module1.doc_redo(doc));
			sel = Module1.doc_appstate(doc, &n, &count, &canundo, &canredo);
			Assert.Equal((1, 1), (n, sel[0]));
			Assert.Equal("Zed Beta Gamma", names());
			Module1.doc_undo(doc, null, 0);
			// A new edit after an undo clears the redo history.
			Module1.doc_deletechildren(doc, second, 1);
			Assert.Equal(0, Module1.doc_canredo(doc));
			Assert.Equal(0, Module1.doc_redo(doc));
		}
	}

	[Fact]
	public void copyPasteAndDelete()
	{
		open(doc, "a.chain", out _);
		string copied = null;
		fixed (int* sel = new[] { 0, 2 })
		{
			// With no rows the callback must not run, or copied would be null when it is pasted.
			Assert.Equal(2, Module1.doc_copy(doc, sel, 2, (context, text) => copied = new string(text), null));
			Assert.Equal(0, Module1.doc_copy(doc, null, 0, (context, text) => copied = null, null));
			sbyte* err = stackalloc sbyte[128];
			// The paste goes after row 0, the only row counted since n=1, giving Alpha Alpha Gamma
			// Beta Gamma.
			Assert.Equal(2, Module1.doc_paste(doc, Module1.fn(copied), copied.Length, err, 128, sel, 1));
			Assert.Equal("Alpha Alpha Gamma Beta Gamma", names());
			Assert.Equal(0, Module1.doc_paste(doc, Module1.fn("name=x\n"), 7, err, 128, null, 0));
			Assert.Contains("no [preset]", new string(err));
			Assert.Equal(2, Module1.doc_deletechildren(doc, sel, 2));
			Assert.Equal("Alpha Beta Gamma", names());
		}
	}

	[Fact]
	public void importSkipsOrRefusesUnreadableFiles()
	{
		File.WriteAllText(Path.Combine(dir, "bare.txt"), "amplitude=3\ntime=10\n");
		int nfiles, added;
		sbyte** files = Module1.toNativeFiles(new[] { "a.chain", "missing.chain", "bare.txt" }, &nfiles);
		sbyte* err = stackalloc sbyte[256];
		// With the last argument 0, one unreadable file refuses the whole import: nothing is
		// added, and err names the first failure.
		Assert.Equal(0, Module1.doc_importfiles(doc, files, nfiles, 0, err, 256, null, 0, 0, &added));
		Assert.Equal((0, 0), (added, Module1.doc_childrencount(doc)));
		Assert.Equal("cannot open missing.chain: No such file or directory", new string(err));
		// With 1, unreadable files are skipped. a.chain adds 3 presets, and bare.txt, which has no
		// [preset] header, becomes one preset named "bare" with amplitude 3.
		Module1.doc_importfiles(doc, files, nfiles, 0, err, 256, null, 0, 1, &added);
		Module1.freeFiles(files, nfiles);
		Assert.Equal(4, added);
		Assert.Equal("Alpha Beta Gamma bare", names());
		Assert.Contains("missing.chain", new string(err));
		fixed (int* last = new[] { 3 })
			Assert.Equal(3, Module1.doc_amplitudechildren(doc, last, 1));
	}

	[Fact]
	public void saveAndReopen()
	{
		sbyte* err = stackalloc sbyte[128];
		// With no file name yet, save fails and writes a message.
		Assert.Equal(0, Module1.doc_save(doc, err, 128, null, 0));
		Assert.NotEqual("", new string(err));
		open(doc, "a.chain", out _);
		fixed (int* sel = new[] { 1 })
			Assert.Equal(1, Module1.doc_saveas(doc, Module1.fn("b.chain"), err, 128, sel, 1));
		Assert.Equal("b.chain", new string(Module1.doc_filename(doc)));
		Doc* other = Module1.doc_new(Module1.fn(dir));
		Assert.Equal(1, open(other, "b.chain", out _));
		int n, count, canundo, canredo;
		int* reopened = Module1.doc_appstate(other, &n, &count, &canundo, &canredo);
		Assert.Equal((1, 1, 3), (n, reopened[0], count));
		Assert.Equal(2, Module1.doc_repeatchain(other));
		fixed (int* last = new[] { 2 })
		{
			Assert.Equal(7.5, Module1.doc_amplitudechildren(other, last, 1));
			Assert.Equal("third", new string(Module1.doc_commentchildren(other, last, 1)));
		}
		Module1.doc_free(other);
	}

	[Fact]
	public void runTimeIsSummedAndRepeated()
	{
		sbyte* buf = stackalloc sbyte[32];
		open(doc, "a.chain", out _);
		Assert.Equal("0:14:30", new string(Module1.doc_runtimestr(doc, buf)));
		// A repeat count of 0 gives the single pass of 7:15.
		Module1.doc_setrepeatchain(doc, 0, null, 0);
		Assert.Equal("0:07:15", new string(Module1.doc_runtimestr(doc, buf)));
	}
}
