using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ChainEditor
{
	/// <summary>
	/// Opaque handle to a native document; the managed side only holds pointers to it.
	/// </summary>
	public struct Doc
	{
	}

	/// <summary>
	/// Opaque handle to a native enumeration of the children's names.
	/// </summary>
	public struct DocEnum
	{
	}

	internal unsafe delegate sbyte* TextGet(Doc* doc);
	internal unsafe delegate sbyte* TextChildren(Doc* doc, int* sel, int n);
	internal unsafe delegate int TextSet(Doc* doc, sbyte* value, int* sel, int n);
	internal unsafe delegate T ValueGet<T>(Doc* doc);
	internal unsafe delegate T ValueChildren<T>(Doc* doc, int* sel, int n);
	internal unsafe delegate int ValueSet<T>(Doc* doc, T value, int* sel, int n);

	/// <summary>
	/// The main window: the presets list, the fields of the selected presets on tab pages, and
	/// the File and Edit menus. Each window owns one Document.
	/// </summary>
	public unsafe class Form1 : Form
	{
		// The preset fields, a page each row: the page's title, then kind:key pairs. The kind is
		// t (text), r (read-only text), d (double), i (int), f (flag) or o (radio, 0/1).
		private static readonly string[][] fieldTable =
		{
			new[] { "Preset", "t:name", "t:comment", "r:time", "d:runfor", "t:runfrom", "t:runto",
				"f:repeatsequence", "f:stopwhencomplete", "f:lock", "d:dwellmultiplier",
				"d:frequencymultiplier", "t:harmonictype", "t:sortfrequencies", "f:swapfreqamp",
				"f:swapwaveformtime", "f:applydisintegrative", "f:modulate" },
			new[] { "Output 1", "d:amplitude", "d:duty", "d:phase1", "d:gate", "f:gate1", "d:ramp",
				"f:ramp1", "i:offset1", "i:freqmin1", "i:freqmax1", "f:out1fixed", "d:out1fixedhz" },
			new[] { "Output 2", "d:amplitude2", "d:phase2", "f:gate2", "f:ramp2", "i:offset2",
				"i:freqmin2", "i:freqmax2", "o:out2follow", "o:out2subtract", "d:out2constant",
				"d:out2factor" },
			new[] { "Shadow", "f:shadowgen", "d:shadowconstant", "d:shadowfactor", "f:spacercheck",
				"d:spacerfreq", "i:spacerdwell", "f:reduce", "i:reducelimit", "f:removeduplicate" },
			new[] { "Wobble", "t:wobble_amp", "d:wobble_amp_percent", "i:wobble_amp_steps",
				"t:wobble_freq", "d:wobble_freq_percent", "i:wobble_freq_steps", "t:wobble_harm" },
		};

		private class Field
		{
			public char kind;
			public string key;
			public Control box;
			public string loaded;
			public Delegate get, children, set;
		}

		private const int errlen = 1024;

		public Document document;
		public ListBox presets = new ListBox();
		private List<Field> fields = new List<Field>();
		private TabControl tabs = new TabControl();
		private Label selectionLabel = new Label();
		private Label countLabel = new Label();
		private Label runtimeLabel = new Label();
		private TextBox repeatBox = new TextBox();
		private ToolStripMenuItem undoItem, redoItem;

		public Form1()
		{
			Text = "ChainEditor";
			ClientSize = new Size(900, 600);
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem file = new ToolStripMenuItem("&File");
			item(file, "&New", Keys.Control | Keys.N, delegate { newForm(); });
			item(file, "&Open...", Keys.Control | Keys.O, delegate { openDialog(); });
			item(file, "&Import...", Keys.Control | Keys.I, delegate { importDialog(); });
			item(file, "&Save", Keys.Control | Keys.S, delegate { save(); });
			item(file, "Save &As...", Keys.None, delegate { saveAsDialog(); });
			item(file, "&Close", Keys.Control | Keys.W, delegate { Close(); });
			ToolStripMenuItem edit = new ToolStripMenuItem("&Edit");
			undoItem = item(edit, "&Undo", Keys.Control | Keys.Z, delegate { undo(); });
			redoItem = item(edit, "&Redo", Keys.Control | Keys.Y, delegate { redo(); });
			item(edit, "Cu&t", Keys.Control | Keys.X, delegate { cut(); });
			item(edit, "&Copy", Keys.Control | Keys.C, delegate { copy(); });
			item(edit, "&Paste", Keys.Control | Keys.V, delegate { paste(); });
			item(edit, "&Delete", Keys.Delete, delegate { delete(); });
			item(edit, "Select &All", Keys.Control | Keys.A, delegate { selectAll(); });
			item(edit, "Move &Up", Keys.Alt | Keys.Up, delegate { move(-1); });
			item(edit, "Move Do&wn", Keys.Alt | Keys.Down, delegate { move(1); });
			menu.Items.Add(file);
			menu.Items.Add(edit);

			presets.SelectionMode = SelectionMode.MultiExtended;
			presets.IntegralHeight = false;
			presets.SetBounds(8, 32, 260, 440);
			presets.SelectedIndexChanged += delegate
			{
				if (document.suspendupdates == 0)
					selectionChanged();
			};
			countLabel.Name = "count";
			countLabel.SetBounds(8, 478, 260, 20);
			Label repeatLabel = new Label();
			repeatLabel.Text = "Repeat chain:";
			repeatLabel.SetBounds(8, 504, 100, 20);
			repeatBox.Name = "repeatchain";
			repeatBox.SetBounds(110, 502, 60, 20);
			repeatBox.Validated += delegate { applyRepeatChain(); };
			runtimeLabel.Name = "runtime";
			runtimeLabel.SetBounds(8, 530, 260, 20);
			tabs.SetBounds(280, 32, 612, 440);
			selectionLabel.Name = "selection";
			selectionLabel.SetBounds(280, 478, 612, 110);
			buildFields();
			Controls.AddRange(new Control[] { tabs, presets, countLabel, repeatLabel, repeatBox, runtimeLabel, selectionLabel, menu });
			MainMenuStrip = menu;

			document = new Document(this, Environment.CurrentDirectory);
			refresh(null, 0, 0);
		}

		/// <summary>
		/// Opens a new blank window and shows it.
		/// </summary>
		public static Form1 newForm()
		{
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		private static ToolStripMenuItem item(ToolStripMenuItem menu, string text, Keys keys, EventHandler click)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
			item.ShortcutKeys = keys;
			menu.DropDownItems.Add(item);
			return item;
		}

		/// <summary>
		/// Builds a label and a control for every row of the field table, and binds each field to
		/// its doc_X, doc_Xchildren and doc_setX calls.
		/// </summary>
		private void buildFields()
		{
			foreach (string[] page in fieldTable)
			{
				TabPage tab = new TabPage(page[0]);
				for (int i = 1; i < page.Length; i++)
				{
					Field field = new Field();
					field.kind = page[i][0];
					field.key = page[i].Substring(2);
					int x = 8 + (i - 1) / 12 * 300, y = 8 + (i - 1) % 12 * 32;
					Label label = new Label();
					label.Text = field.key;
					label.SetBounds(x, y + 3, 140, 20);
					if (field.kind == 'f')
					{
						CheckBox check = new CheckBox();
						check.AutoCheck = false;
						check.Click += delegate { applyFlag(field); };
						field.box = check;
					}
					else if (field.kind == 'o')
					{
						RadioButton radio = new RadioButton();
						radio.AutoCheck = false;
						radio.Click += delegate { applyRadio(field); };
						field.box = radio;
					}
					else
					{
						TextBox text = new TextBox();
						text.ReadOnly = field.kind == 'r';
						text.Validated += delegate { applyText(field); };
						field.box = text;
					}

					field.box.Name = field.key;
					field.box.SetBounds(x + 144, y, 140, 20);
					tab.Controls.Add(label);
					tab.Controls.Add(field.box);
					bind(field);
					fields.Add(field);
				}

				tabs.TabPages.Add(tab);
			}
		}

		private void bind(Field field)
		{
			Type get, children, set;
			if (field.kind == 't' || field.kind == 'r')
			{
				get = typeof(TextGet);
				children = typeof(TextChildren);
				set = typeof(TextSet);
			}
			else
			{
				Type value = field.kind == 'd' ? typeof(double) : typeof(int);
				get = typeof(ValueGet<>).MakeGenericType(value);
				children = typeof(ValueChildren<>).MakeGenericType(value);
				set = typeof(ValueSet<>).MakeGenericType(value);
			}

			field.get = Delegate.CreateDelegate(get, typeof(Module1), "doc_" + field.key);
			field.children = Delegate.CreateDelegate(children, typeof(Module1), "doc_" + field.key + "children");
			if (field.kind != 'r')
				field.set = Delegate.CreateDelegate(set, typeof(Module1), "doc_set" + field.key);
		}

		public void setSelectionLabel(string text)
		{
			selectionLabel.Text = text;
		}

		public void setFieldEnabled(bool enabled)
		{
			foreach (TabPage page in tabs.TabPages)
			{
				Module1.setPageEnabled(page, enabled);
			}
		}

		public string item_at(int index)
		{
			return presets.Items[index].ToString();
		}

		public void setPresetCount(int count)
		{
			countLabel.Text = count + (count == 1 ? " preset" : " presets");
		}

		/// <summary>
		/// Opens a chain file into this window's document; nonzero when it opened. On failure the
		/// document's message is shown and 0 returned.
		/// </summary>
		public int openfile(string file)
		{
			sbyte* err = stackalloc sbyte[errlen];
			err[0] = 0;
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			sbyte* name = Module1.fn(file);
			int opened = Module1.doc_openfile(document.doc, name, err, errlen, sel, n);
			Module1.free(name);
			Module1.free(sel);
			if (opened == 0)
			{
				MessageBox.Show(this, new string(err), "ChainEditor");
				return 0;
			}

			document.reloadall(Path.GetFileName(document.filename()));
			restoreAppState();
			return opened;
		}

		/// <summary>
		/// Imports the files at the row after the selection (at the end when none is selected),
		/// skipping unreadable ones with a message, and selects the rows that were added.
		/// </summary>
		public void importfiles(string[] names)
		{
			sbyte* err = stackalloc sbyte[errlen];
			err[0] = 0;
			int n, nfiles, added;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			int pos = n > 0 ? sel[n - 1] + 1 : presets.Items.Count;
			sbyte** files = Module1.toNativeFiles(names, &nfiles);
			Module1.doc_importfiles(document.doc, files, nfiles, pos, err, errlen, sel, n, 1, &added);
			files = Module1.freeFiles(files, nfiles);
			Module1.free(sel);
			if (err[0] != 0)
				MessageBox.Show(this, new string(err), "ChainEditor");
			if (added > 0)
				selectAdded(pos, added);
		}

		/// <summary>
		/// Inserts the presets of chain text after the selection and selects them; text with no
		/// preset shows the document's message.
		/// </summary>
		public void pastetext(string text)
		{
			sbyte* err = stackalloc sbyte[errlen];
			err[0] = 0;
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			int pos = n > 0 ? sel[n - 1] + 1 : presets.Items.Count;
			sbyte* native = Module1.toNativeString(text);
			int len = System.Text.Encoding.Default.GetByteCount(text);
			int added = Module1.doc_paste(document.doc, native, len, err, errlen, sel, n);
			Module1.free(native);
			Module1.free(sel);
			if (added == 0)
				MessageBox.Show(this, new string(err), "ChainEditor");
			else
				selectAdded(pos, added);
		}

		/// <summary>
		/// Saves under the document's file name, or asks for one when it has none.
		/// </summary>
		public void save()
		{
			if (document.filename() == "")
			{
				saveAsDialog();
				return;
			}

			sbyte* err = stackalloc sbyte[errlen];
			err[0] = 0;
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			int saved = Module1.doc_save(document.doc, err, errlen, sel, n);
			Module1.free(sel);
			saveDone(saved, err);
		}

		public void saveas(string file)
		{
			sbyte* err = stackalloc sbyte[errlen];
			err[0] = 0;
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			sbyte* name = Module1.fn(file);
			int saved = Module1.doc_saveas(document.doc, name, err, errlen, sel, n);
			Module1.free(name);
			Module1.free(sel);
			saveDone(saved, err);
		}

		private void saveDone(int saved, sbyte* err)
		{
			if (saved == 0)
				MessageBox.Show(this, new string(err), "ChainEditor");
			else
				Text = Path.GetFileName(document.filename());
		}

		private void openDialog()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Chain files (*.chain)|*.chain|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					openfile(dialog.FileName);
			}
		}

		private void importDialog()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Multiselect = true;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					importfiles(dialog.FileNames);
			}
		}

		private void saveAsDialog()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Chain files (*.chain)|*.chain|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					saveas(dialog.FileName);
			}
		}

		/// <summary>
		/// The focused text box, which cut, copy, paste, delete and select all act on; null when
		/// the focus is elsewhere.
		/// </summary>
		private TextBox focusedText()
		{
			Control active = ActiveControl;
			return active != null && Module1.isSameType(active, repeatBox) ? (TextBox)active : null;
		}

		private void cut()
		{
			TextBox text = focusedText();
			if (text != null)
				text.Cut();
			else if (document.cutSelection(presets))
				selectionChanged();
		}

		private void copy()
		{
			TextBox text = focusedText();
			if (text != null)
				text.Copy();
			else
				document.copySelection(presets.SelectedIndices);
		}

		private void paste()
		{
			TextBox text = focusedText();
			if (text != null)
				text.Paste();
			else if (Clipboard.ContainsText())
				pastetext(Clipboard.GetText());
		}

		private void delete()
		{
			TextBox text = focusedText();
			if (text != null)
			{
				if (text.SelectionLength == 0 && text.SelectionStart < text.TextLength)
					text.SelectionLength = 1;
				text.SelectedText = "";
			}
			else if (document.deleteSelection(presets))
			{
				selectionChanged();
			}
		}

		private void selectAll()
		{
			TextBox text = focusedText();
			if (text != null)
			{
				text.SelectAll();
				return;
			}

			document.suspendupdates++;
			Module1.selectAll(presets);
			document.suspendupdates--;
			selectionChanged();
		}

		private void move(int offset)
		{
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			int moved = offset < 0 ? Module1.doc_move_up(document.doc, sel, n) : Module1.doc_move_down(document.doc, sel, n);
			if (moved > 0)
				refresh(sel, n, offset);
			Module1.free(sel);
		}

		private void undo()
		{
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			int undone = Module1.doc_undo(document.doc, sel, n);
			Module1.free(sel);
			if (undone != 0)
				restoreAppState();
		}

		private void redo()
		{
			if (Module1.doc_redo(document.doc) != 0)
				restoreAppState();
		}

		/// <summary>
		/// Re-selects the selection the document last restored (an undo, a redo or an open).
		/// </summary>
		private void restoreAppState()
		{
			int n, count, canundo, canredo;
			int* sel = Module1.doc_appstate(document.doc, &n, &count, &canundo, &canredo);
			int* copy = stackalloc int[n + 1];
			for (int i = 0; i < n; i++)
				copy[i] = sel[i];
			refresh(copy, n, 0);
		}

		private void selectAdded(int pos, int added)
		{
			int* sel = stackalloc int[added];
			for (int i = 0; i < added; i++)
				sel[i] = pos + i;
			refresh(sel, added, 0);
		}

		/// <summary>
		/// After a change: the rows reload and the given ones are selected (shifted by offset as
		/// after a move), then the fields, the run time and the undo menu items reload.
		/// </summary>
		private void refresh(int* sel, int n, int offset)
		{
			document.suspendupdates++;
			document.reloadall();
			Module1.setSelectedIndices(presets, sel, n, offset, presets.Items.Count);
			document.suspendupdates--;
			selectionChanged();
		}

		private void selectionChanged()
		{
			document.setSelectionLabel(presets.SelectedIndices);
			loadFields();
		}

		/// <summary>
		/// Loads every field from the selected presets (doc_Xchildren), or from the whole chain
		/// (doc_X) when none is selected, with the updates that would write back suspended.
		/// </summary>
		private void loadFields()
		{
			document.suspendupdates++;
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			Doc* doc = document.doc;
			foreach (Field field in fields)
			{
				if (field.kind == 't' || field.kind == 'r')
				{
					sbyte* text = n > 0 ? ((TextChildren)field.children)(doc, sel, n) : ((TextGet)field.get)(doc);
					field.box.Text = new string(text);
				}
				else if (field.kind == 'd')
				{
					double value = n > 0 ? ((ValueChildren<double>)field.children)(doc, sel, n) : ((ValueGet<double>)field.get)(doc);
					Module1.setDouble(value, (TextBox)field.box, field.loaded);
				}
				else
				{
					int value = n > 0 ? ((ValueChildren<int>)field.children)(doc, sel, n) : ((ValueGet<int>)field.get)(doc);
					if (field.kind == 'i')
						Module1.setInt(value, (TextBox)field.box, field.loaded);
					else if (field.kind == 'f')
						Module1.setCheck((CheckBox)field.box, value);
					else
						Module1.setRadio(value, (RadioButton)field.box, value);
				}

				field.loaded = field.box.Text;
			}

			Module1.free(sel);
			repeatBox.Text = Convert.ToString(document.repeatChain());
			sbyte* runtime = stackalloc sbyte[32];
			runtimeLabel.Text = "Total run time: " + new string(Module1.doc_runtimestr(doc, runtime));
			undoItem.Enabled = Module1.doc_canundo(doc) != 0;
			redoItem.Enabled = Module1.doc_canredo(doc) != 0;
			document.suspendupdates--;
		}

		/// <summary>
		/// Applies a text box that was left with changed text; blank leaves the presets as they
		/// are, and a number that does not parse is refused with a message.
		/// </summary>
		private void applyText(Field field)
		{
			string text = field.box.Text;
			if (document.suspendupdates != 0 || text == field.loaded || text.Trim() == "")
				return;
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			double number;
			if (field.kind == 't')
			{
				sbyte* native = Module1.toNativeString(text);
				((TextSet)field.set)(document.doc, native, sel, n);
				Module1.free(native);
			}
			else if (field.kind == 'd' && double.TryParse(text, out number))
			{
				((ValueSet<double>)field.set)(document.doc, number, sel, n);
			}
			else if (field.kind == 'i' && int.TryParse(text, out int count))
			{
				((ValueSet<int>)field.set)(document.doc, count, sel, n);
			}
			else
			{
				Module1.free(sel);
				MessageBox.Show(this, "\"" + text + "\" is not a valid number for " + field.key + ".", "ChainEditor");
				loadFields();
				return;
			}

			refresh(sel, n, 0);
			Module1.free(sel);
		}

		/// <summary>
		/// A click on a check box sets its flag on the selected presets: off when it showed checked,
		/// else on. The reload then shows the new state.
		/// </summary>
		private void applyFlag(Field field)
		{
			if (document.suspendupdates == 0)
				applyInt(field, ((CheckBox)field.box).CheckState == CheckState.Checked ? 0 : 1, null);
		}

		/// <summary>
		/// A radio button sets its own field to 1 and the other radio button's to 0.
		/// </summary>
		private void applyRadio(Field field)
		{
			if (document.suspendupdates == 0)
				applyInt(field, 1, fields.Find(other => other.kind == 'o' && other != field));
		}

		private void applyInt(Field field, int value, Field other)
		{
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			((ValueSet<int>)field.set)(document.doc, value, sel, n);
			if (other != null)
				((ValueSet<int>)other.set)(document.doc, 0, sel, n);
			refresh(sel, n, 0);
			Module1.free(sel);
		}

		private void applyRepeatChain()
		{
			if (document.suspendupdates != 0 || repeatBox.Text == Convert.ToString(document.repeatChain()) || repeatBox.Text.Trim() == "")
				return;
			int n;
			int* sel = Module1.getSelectedIndices(presets.SelectedIndices, &n);
			if (int.TryParse(repeatBox.Text, out int repeat))
				Module1.doc_setrepeatchain(document.doc, repeat, sel, n);
			else
				MessageBox.Show(this, "\"" + repeatBox.Text + "\" is not a valid repeat count.", "ChainEditor");
			refresh(sel, n, 0);
			Module1.free(sel);
		}

		protected override void OnLoad(EventArgs e)
		{
			Document.@lock.WaitOne();
			Document.docs[(IntPtr)document.doc] = document;
			Document.@lock.ReleaseMutex();
			base.OnLoad(e);
		}

		/// <summary>
		/// Frees the document; when the last window has closed, the application ends.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			Document.@lock.WaitOne();
			Document.docs.Remove((IntPtr)document.doc);
			document.windowclosed();
			bool last = Document.docs.Count == 0;
			Document.@lock.ReleaseMutex();
			if (last)
				Application.Exit();
		}
	}
}
