using System;
using ChainEditor;

public unsafe class Enumerator : IDisposable
{
	/// <summary>
	/// The native enumeration is taken from the document's current pointer, so the document must
	/// still be open.
	/// </summary>
	public Enumerator(Document doc)
	{
		this.docEnum = Module1.doc_enum_names(doc.doc);
	}

	/// <summary>
	/// The next child's name, or null after the last one.
	/// </summary>
	public string next()
	{
		sbyte* name = (sbyte*)Module1.enum_next(docEnum);
		return name == null ? null : new string(name);
	}

	private void release()
	{
		if (docEnum != null)
		{
			Module1.enum_free(docEnum);
		}
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (docEnum != null)
			{
				Module1.enum_free(docEnum);
			}

			// Nulling the pointer makes repeated Dispose calls free the enumeration only once.
			this.docEnum = null;
		}
	}

	// Public implementation of Dispose pattern callable by consumers. 
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	private DocEnum* docEnum;
}
