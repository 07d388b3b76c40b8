using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using ChainEditor;

public unsafe partial class Document : IDisposable
{
	public Document(Form1 form1, string @base)
	{
		// The converted path is only needed for doc_new and is freed right after, so the native
		// document must not keep this pointer.
		sbyte* nativeBase = Module1.fn(@base);
		doc = Module1.doc_new(nativeBase);
		form = form1;
		basedir = @base;
		Module1.free(nativeBase);
	}

	public Enumerator enumNames()
	{
		return new Enumerator(this);
	}

	public bool cutSelection(ListBox listbox)
	{
		// Deletion runs only if the copy succeeded, so a failed copy leaves the selection in
		// place.
		return copySelection(listbox.SelectedIndices) && deleteSelection(listbox);
	}

	/// <summary>
	/// Hands the selected children to the clipboard as chain text; false when nothing was copied.
	/// </summary>
	public bool copySelection(ListBox.SelectedIndexCollection list)
	{
		int len;
		int* sel = Module1.getSelectedIndices(list, &len);
		int copied = Module1.doc_copy(doc, sel, len, Module1.copyToClipboard, doc);
		Module1.free(sel);
		return copied > 0;
	}

	/// <summary>
	/// Removes the selected children and refills the list; false when nothing was removed.
	/// </summary>
	public bool deleteSelection(ListBox listbox)
	{
		int len;
		int* sel = Module1.getSelectedIndices(listbox.SelectedIndices, &len);
		int removed = Module1.doc_deletechildren(doc, sel, len);
		Module1.free(sel);
		reloadall();
		return removed > 0;
	}

	/// <summary>
	/// Refills the presets list from the children's names and updates the preset count; with
	/// setTitle the window's title becomes docName.
	/// </summary>
	public void reloadall(string docName, bool setTitle)
	{
		ListBox listbox = form.presets;
		listbox.BeginUpdate();
		listbox.Items.Clear();
		using (Enumerator names = enumNames())
		{
			string name;
			while ((name = names.next()) != null)
			{
				listbox.Items.Add(name);
			}
		}

		listbox.EndUpdate();
		Module1.updatePresetCount(form, doc);
		if (setTitle)
		{
			form.Text = docName;
		}
	}

	private void release()
	{
		if (doc != null)
		{
			Module1.doc_free(doc);
		}
	}

	public void setSelectionLabel(ListBox.SelectedIndexCollection list)
	{
		string msg = "Edits above will affect the following " + list.Count + " child presets: ";

		// An empty selection disables the edit fields so edits cannot target zero presets.
		if (list.Count == 0)
		{
			form.setSelectionLabel("No child presets selected");
			form.setFieldEnabled(false);
		}
		else
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (i != 0)
				{
					msg += ", ";
				}

				// Each selected index is shown as the list item text, separated by commas after
				// the first.
				msg += form.item_at(list[i]);
			}

			form.setSelectionLabel(msg);
			form.setFieldEnabled(true);
		}
	}

	public string filename()
	{
		return new string(Module1.doc_filename(doc));
	}

	public void reloadall(string docName)
	{
		reloadall(docName, true);
	}

	public void reloadall()
	{
		reloadall("", false);
	}

	public int repeatChain()
	{
		return Module1.doc_repeatchain(doc);
	}

	/**
	 * @post   this document will no longer be valid and must not be accessed
	 */

	public void windowclosed()
	{
		if (doc != null)
		{
			Module1.doc_free(doc);
		}

		// Clearing the pointer keeps a later Dispose from freeing the native document a second
		// time.
		this.doc = null;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (doc != null)
			{
				Module1.doc_free(doc);
			}

			this.doc = null;
		}
	}

	// Public implementation of Dispose pattern callable by consumers. 
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public Doc* doc;

	public Form1 form;

	public int suspendupdates;

	public string basedir;

	public static Mutex @lock = new Mutex();

	// Each open window's Document, keyed by its native Doc* (as an IntPtr), the context that
	// doc_copy hands to Module1.copyToClipboard.
	public static Hashtable docs = new Hashtable();
}
