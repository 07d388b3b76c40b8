/*
 * Binds a Windows Forms editor to the native chaindoc library and moves values between the two.
 * The externs reach a Doc handle through per-field getters and setters, getters that take an index
 * array and its length, undo, redo, file, paste, copy and enumeration calls, and the C runtime
 * allocators. The helpers turn ListBox selections and strings into malloc or calloc buffers that
 * native calls can read and that callers release with this class's free. They also push returned
 * values back into controls, showing NaN and int.MinValue as blank or indeterminate. Main prepares
 * visual styles, opens one form per argument that opens, then runs the message loop.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using ChainEditor;

internal partial class Module1
{
    /// <summary>
    /// Each doc_set call takes the Doc handle, one new value, then an int pointer with an int
    /// count, the pair getSelectedIndices returns and fills. The value's type always matches the
    /// return type of the getter with the same stem: doc_setduty takes a double and doc_duty
    /// returns one, doc_setlock takes an int like doc_lock, and doc_setwobble_harm takes an sbyte*
    /// like doc_wobble_harm. An sbyte* argument must be a null-terminated native buffer, so a
    /// managed string goes through toNativeString first.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setwobble_harm(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setwobble_freq_steps(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setwobble_freq_percent(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setwobble_freq(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setwobble_amp_steps(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setwobble_amp_percent(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setwobble_amp(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setswapwaveformtime(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setswapfreqamp(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setstopwhencomplete(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setspacerdwell(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setspacerfreq(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setspacercheck(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setsortfrequencies(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setshadowgen(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setshadowfactor(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setshadowconstant(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setrepeatsequence(Doc* p0, int p1, int* p2, int p3);

    /// <summary>
    /// doc_setrunto and doc_setrunfrom take text, but doc_setrunfor takes a double, so only the
    /// first two need a toNativeString buffer.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setrunto(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setrunfrom(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setrunfor(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setrepeatchain(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setremoveduplicate(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setreducelimit(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setreduce(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setramp2(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setramp1(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setramp(Doc* p0, double p1, int* p2, int p3);

    /// <summary>
    /// doc_setname and doc_setcomment take raw sbyte* text, so a TextBox value has to be converted
    /// with toNativeString before either call.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setname(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setphase2(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setphase1(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setout2subtract(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setout2follow(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setout2factor(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setout2constant(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setout1fixedhz(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setout1fixed(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setoffset2(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setoffset1(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setcomment(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setmodulate(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setlock(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setharmonictype(Doc* p0, sbyte* p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setgate2(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setgate1(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setgate(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setfrequencymultiplier(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setfreqmin2(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setfreqmin1(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setfreqmax2(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setfreqmax1(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setdwellmultiplier(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setduty(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setapplydisintegrative(Doc* p0, int p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setamplitude2(Doc* p0, double p1, int* p2, int p3);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_setamplitude(Doc* p0, double p1, int* p2, int p3);

    /// <summary>
    /// doc_redo and doc_canredo take only the Doc handle, while doc_undo also takes an int pointer
    /// and count. Every one of these returns a plain int, so no bool marshaling happens and the
    /// native value arrives unchanged.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_redo(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_canredo(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_undo(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_canundo(Doc* p0);

    /// <summary>
    /// doc_saveas takes two native strings before its int and pointer-and-count pair, and doc_save
    /// takes one. Both need raw sbyte* buffers, such as those made by toNativeString or fn.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_saveas(Doc* p0, sbyte* p1, sbyte* p2, int p3, int* p4, int p5);

    /// <summary>
    /// doc_filename, like every getter here that returns sbyte*, hands back a raw pointer. Reading
    /// it as text needs a conversion such as new string(sbyte*), which stops at the first zero
    /// byte.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_filename(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_save(Doc* p0, sbyte* p1, int p2, int* p3, int p4);

    /// <summary>
    /// doc_paste takes two string-and-int pairs ahead of the pointer-and-count pair that the other
    /// selection calls take.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_paste(Doc* p0, sbyte* p1, int p2, sbyte* p3, int p4, int* p5, int p6);

    /// <summary>
    /// doc_importfiles takes an sbyte** followed by an int count, the shape toNativeFiles returns
    /// and fills. The array can therefore be built by toNativeFiles and released with freeFiles
    /// using the same count.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_importfiles(Doc* p0, sbyte** p1, int p2, int p3, sbyte* p4, int p5, int* p6, int p7, int p8, int* p9);

    /// <summary>
    /// Getters without a children suffix take only the Doc handle and return one value per field.
    /// SuppressUnmanagedCodeSecurity on these imports skips the runtime's security stack walk on
    /// each call under .NET Framework.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_wobble_harm(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_wobble_freq_steps(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_wobble_freq_percent(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_wobble_freq(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_wobble_amp_steps(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_wobble_amp_percent(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_wobble_amp(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_time(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_swapwaveformtime(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_swapfreqamp(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_stopwhencomplete(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_spacerdwell(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_spacerfreq(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_spacercheck(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_sortfrequencies(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_shadowgen(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_shadowfactor(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_shadowconstant(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_repeatsequence(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_removeduplicate(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_runto(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_runfrom(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_runfor(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_reducelimit(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_reduce(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_ramp2(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_ramp1(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_ramp(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_phase2(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_phase1(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_out2subtract(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_out2follow(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_out2factor(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_out2constant(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_out1fixedhz(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_out1fixed(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_offset2(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_offset1(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_name(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_modulate(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_lock(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_harmonictype(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_gate2(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_gate1(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_gate(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_frequencymultiplier(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmin2(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmin1(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmax2(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmax1(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_dwellmultiplier(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_duty(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_comment(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_applydisintegrative(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_amplitude2(Doc* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_amplitude(Doc* p0);

    /// <summary>
    /// Each children getter takes an int pointer and count after the Doc handle, the same pair
    /// getSelectedIndices produces. It returns a value of the same type as the plain getter with
    /// that stem.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_wobble_harmchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_wobble_freq_stepschildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_wobble_freq_percentchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_wobble_freqchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_wobble_amp_stepschildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_wobble_amp_percentchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_wobble_ampchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_timechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_swapwaveformtimechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_swapfreqampchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_stopwhencompletechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_spacerdwellchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_spacerfreqchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_spacercheckchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_sortfrequencieschildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_shadowgenchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_shadowfactorchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_shadowconstantchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_runtochildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_runfromchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_runforchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_repeatsequencechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_removeduplicatechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_reducelimitchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_reducechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_ramp2children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_ramp1children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_rampchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_phase2children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_phase1children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_out2subtractchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_out2followchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_out2factorchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_out2constantchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_out1fixedhzchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_out1fixedchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_offset2children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_offset1children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_namechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_modulatechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_lockchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_harmonictypechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_gate2children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_gate1children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_gatechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_frequencymultiplierchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmin2children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmin1children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmax2children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_freqmax1children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_dwellmultiplierchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_dutychildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_commentchildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_applydisintegrativechildren(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_amplitude2children(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe double doc_amplitudechildren(Doc* p0, int* p1, int p2);

    /// <summary>
    /// doc_move_down, doc_move_up and doc_deletechildren also take the pointer-and-count pair.
    /// setSelectedIndices, given an offset and total, can shift such an array by one in either
    /// direction.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_move_down(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_move_up(Doc* p0, int* p1, int p2);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_deletechildren(Doc* p0, int* p1, int p2);

    /// <summary>
    /// Copy writes the selected children as chain text and hands it to the callback once, with
    /// the context it was given: copyToClipboard and the document's key in Document.docs.
    /// </summary>
    internal unsafe delegate void CopyCallback(void* context, sbyte* copy_data);

    /// <summary>
    /// The CopyCallback argument is marshaled as a native function pointer. The marshaler keeps the
    /// delegate alive only for the duration of this call, so if the library may call it later,
    /// something managed must hold a reference to it. p4 is an opaque void* that the marshaler
    /// passes as is.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_copy(Doc* p0, int* p1, int p2, CopyCallback p3, void* p4);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_repeatchain(Doc* p0);

    /// <summary>
    /// doc_appstate returns an int* and takes four int* arguments, so each argument must be an
    /// address the library can read or write through.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int* doc_appstate(Doc* p0, int* p1, int* p2, int* p3, int* p4);

    /// <summary>
    /// doc_runtimestr takes one native string and returns another as a raw sbyte*.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* doc_runtimestr(Doc* p0, sbyte* p1);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void doc_free(Doc* p0);

    /// <summary>
    /// doc_new takes one native string and returns the Doc* that the other doc_ calls take, and
    /// doc_free accepts that same handle.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe Doc* doc_new(sbyte* p0);

    /// <summary>
    /// doc_openfile has the same parameter shape as doc_saveas: two strings, an int, then the
    /// pointer-and-count pair.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_openfile(Doc* p0, sbyte* p1, sbyte* p2, int p3, int* p4, int p5);

    /// <summary>
    /// updatePresetCount reads doc_childrencount and hands the result to the form.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int doc_childrencount(Doc* p0);

    /// <summary>
    /// calloc(count, size) allocates count * size bytes and zero-fills them. Unlike the chaindoc
    /// imports, which use the platform default convention (stdcall on 32-bit Windows), the msvcrt
    /// imports state Cdecl, and swapping either would unbalance the stack on x86. SetLastError
    /// makes the marshaler capture GetLastError after each call, readable through
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "calloc", SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* calloc(uint p0, uint p1);

    /// <summary>
    /// free must only receive blocks from this same msvcrt's malloc or calloc. Memory from another
    /// allocator, such as Marshal.AllocHGlobal, must not be passed here.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void free(void* p0);

    /// <summary>
    /// wcstombs_s is the bounds-checked C conversion from a wide string to a multibyte one. p0
    /// receives the converted length including the terminator, p1 and p2 are the destination and
    /// its size in bytes, p3 is the source and p4 is the most characters to convert.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "wcstombs_s", SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe int wcstombs_s(uint* p0, sbyte* p1, uint p2, char* p3, uint p4);

    /// <summary>
    /// malloc returns uninitialized memory, unlike calloc. getSelectedIndices and toNativeString
    /// write every byte they hand on before returning the block.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    public static extern unsafe void* malloc(uint p0);

    /// <summary>
    /// doc_enum_names returns the DocEnum* that enum_next and enum_free accept, and enum_next
    /// yields untyped void* items.
    /// </summary>
    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* enum_next(DocEnum* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void enum_free(DocEnum* p0);

    [DllImport("chaindoc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DocEnum* doc_enum_names(Doc* p0);

    /// <summary>
    /// STAThread puts the UI thread in a single-threaded apartment, which Windows Forms needs for
    /// the clipboard and other COM-based features.
    /// </summary>
    [STAThread]
    internal static int Main(string[] args)
    {
        // Counts the arguments whose file opened, so a fresh empty form appears only when every
        // argument failed.
        int opened = 0;
        // This call and the next must run before any window is created.
        // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window exists.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(defaultValue: false);
        if (args.Length > 0)
        {
            for (int i = 0; i < args.Length; i++)
            {
                Form1 form = new Form1();
                // A nonzero openfile result counts as success, and a form whose file fails to open
                // is never shown. Example: with arguments a and b where only b opens, one form
                // appears and opened ends at 1.
                if (form.openfile(args[i]) != 0)
                {
                    opened++;
                    form.Show();
                    form.BringToFront();
                }
            }

            // Reached only when every argument failed, so the user still gets a window.
            if (opened == 0)
                Form1.newForm();
        }
        else
        {
            Form1.newForm();
        }

        // Run without a form has no main form, so closing one form does not end the loop. It
        // returns only when Application.Exit or ExitThread is called, after which Main returns 0.
        Application.Run();
        return 0;
    }

    /// <summary>
    /// Copies the ListBox selection into a malloc block of count ints and reports the count through
    /// len. This gives the pointer-and-count pair that the doc_ setters, children getters and move
    /// calls take, and the block is released with free. Example: selected rows 2 and 5 give [2, 5]
    /// with len 2. With nothing selected it writes 0 to len and returns null without allocating.
    /// </summary>
    internal static unsafe int* getSelectedIndices(ListBox.SelectedIndexCollection list, int* len)
    {
        int count = list.Count;
        if (count == 0)
        {
            *len = 0;
            return null;
        }

        // count * sizeof(int) bytes, so 3 selected rows take 12 bytes.
        int* indices = (int*)malloc((uint)(count * sizeof(int)));
        for (int i = 0; i < count; i++)
        {
            indices[i] = list[i];
        }

        *len = count;
        return indices;
    }

    /// <summary>
    /// Releases an array built by toNativeFiles together with every non-null string in it. It
    /// always returns null so a caller can clear its own pointer in the same statement. Each slot
    /// is read as a pointer-sized value, the stride used when the array was filled.
    /// </summary>
    internal static unsafe sbyte** freeFiles(sbyte** files, int filelen)
    {
        for (int i = 0; i < filelen; i++)
        {
            if (files[i] != null)
                free(files[i]);
        }

        // The array is freed last because its slots are what locate the strings.
        free(files);
        return null;
    }

    /// <summary>
    /// Builds a native array of null-terminated strings, one per name, and reports its length
    /// through len, matching doc_importfiles's sbyte** and count. The result goes back through
    /// freeFiles with that same length. len stays 0 on every failure and on empty input, where null
    /// is returned without allocating.
    /// </summary>
    internal static unsafe sbyte** toNativeFiles(string[] FileNames, int* len)
    {
        int count = FileNames.Length;
        *len = 0;
        if (count == 0)
            return null;
        // calloc zero-fills the slots. This is what lets the cleanup loop below walk all count
        // entries and free only the ones already filled, even when the failure happens part-way
        // through.
        sbyte** files = (sbyte**)calloc((uint)count, (uint)sizeof(sbyte*));
        // A failed calloc returns null before any string is made, so nothing needs releasing.
        if (files == null)
            return null;
        for (int i = 0; i < count; i++)
        {
            // Each slot owns its own malloc copy made by toNativeString.
            files[i] = toNativeString(FileNames[i]);
            if (files[i] == null)
            {
                // Example: with three names and the second conversion failing, slot 0 is freed,
                // slot 1 is null and slot 2 is still zero from calloc. Only one string is released
                // before the array itself.
                for (int j = 0; j < count; j++)
                {
                    if (files[j] != null)
                        free(files[j]);
                }

                free(files);
                return null;
            }
        }

        *len = count;
        // Only a fully built array is returned, and from here the caller owns both the array and
        // every string in it.
        return files;
    }

    /// <summary>
    /// Converts a managed string to a null-terminated 8-bit copy in the system ANSI code page. The
    /// copy comes from this class's malloc, so the caller releases it with free. Returns null when
    /// the allocation fails.
    /// </summary>
    internal static unsafe sbyte* toNativeString(string text)
    {
        // GetBytes yields the encoded bytes with no terminator, so one extra byte is added below.
        byte[] bytes = System.Text.Encoding.Default.GetBytes(text);
        // Room for the bytes plus one zero terminator. For example, "abc" in a single-byte code
        // page needs 4 bytes.
        sbyte* ptr = (sbyte*)malloc((uint)bytes.Length + 1);
        if (ptr == null)
            return null;
        Marshal.Copy(bytes, 0, (IntPtr)ptr, bytes.Length);
        // Writes the terminator that native readers and new string(sbyte*) stop at. A '\0' inside
        // text would therefore end the string early for them.
        ptr[bytes.Length] = 0;
        return ptr;
    }

    /// <summary>
    /// The file or folder name as a native string, as toNativeString makes it.
    /// </summary>
    internal static unsafe sbyte* fn(string name)
    {
        // Passes straight through, so the result needs free just as a toNativeString result does.
        return toNativeString(name);
    }

    /// <summary>
    /// Reads the count fresh from the library on each call, so the form shows the document as of
    /// this moment.
    /// </summary>
    internal static unsafe void updatePresetCount(Form1 form, Doc* doc)
    {
        form.setPresetCount(doc_childrencount(doc));
    }

    /// <summary>
    /// Replaces the ListBox selection with the indices in val, optionally shifting them first by
    /// offset while pinning rows at the edges of 0..total-1. The shifted values are written back
    /// into val, so the caller's array changes too. The clamping assumes val is ascending.
    /// BeginUpdate and EndUpdate keep the list from redrawing once per change.
    /// </summary>
    internal static unsafe void setSelectedIndices(ListBox listbox, int* val, int len, int offset, int total)
    {
        int i;
        ListBox.SelectedIndexCollection selectedIndices = listbox.SelectedIndices;
        listbox.BeginUpdate();
        // Clearing first means rows absent from val end up unselected.
        selectedIndices.Clear();
        if (offset != 0)
        {
            for (i = 0; i < len; i++)
            {
                int index = val[i];
                // Negative offset, walked from the front. An index not above its position i is
                // already packed against the top, so it stays at i. Example with offset -1 and val
                // [0, 3, 4]: 0 stays 0, 3 becomes 2 and 4 becomes 3, giving [0, 2, 3].
                if (offset < 0)
                {
                    val[i] = index > i ? index + offset : i;
                    continue;
                }

                // Positive offset, walked from the back so the last entry is checked against the
                // last row first, and an entry already packed against the bottom stays there.
                // Example with offset +1, total 5 and val [1, 3, 4]: 4 stays 4, 3 stays 3 and 1
                // becomes 2, giving [2, 3, 4].
                index = val[len - 1 - i];
                val[len - 1 - i] = index < total - 1 - i ? index + offset : total - 1 - i;
            }
        }

        // Adds each final index, and with len 0 the list ends with nothing selected.
        for (i = 0; i < len; i++)
        {
            selectedIndices.Add(val[i]);
        }

        listbox.EndUpdate();
    }

    /// <summary>
    /// Clipboard callback handed to the native library. context is the key under which the owning
    /// Document is registered in Document.docs. copy_data must be a null-terminated 8-bit string,
    /// and new string(sbyte*) decodes it with the system ANSI code page. Clipboard.SetText needs
    /// an STA thread, which Main declares, and throws on an empty string.
    /// </summary>
    internal static unsafe void copyToClipboard(void* context, sbyte* copy_data)
    {
        Clipboard.SetText(new string(copy_data));
    }

    /// <summary>
    /// NaN shows as an empty box. Any other value goes through Convert.ToString, which uses the
    /// current culture, so 1.5 reads as 1,5 under a comma-decimal culture.
    /// </summary>
    internal static void setDouble(double val, TextBox text, string last)
    {
        if (double.IsNaN(val))
        {
            text.Text = "";
        }
        else
        {
            text.Text = Convert.ToString(val);
        }
    }

    /// <summary>
    /// int.MinValue is the sentinel that leaves the box empty, matching NaN in setDouble and the
    /// indeterminate state in setCheck. Every other value, negatives included, is written as
    /// digits.
    /// </summary>
    internal static void setInt(int val, TextBox text, string last)
    {
        if (val == int.MinValue)
        {
            text.Text = "";
        }
        else
        {
            text.Text = Convert.ToString(val);
        }
    }

    /// <summary>
    /// Only exactly 1 checks the button, while 0, int.MinValue and any other value clear it. When
    /// AutoCheck is on, setting Checked to true also unchecks sibling radio buttons in the same
    /// container.
    /// </summary>
    internal static void setRadio(int val, RadioButton radio, ValueType last)
    {
        if (val == 1)
        {
            radio.Checked = true;
        }
        else
        {
            radio.Checked = false;
        }
    }

    /// <summary>
    /// Maps int.MinValue to Indeterminate, 0 to Unchecked and 1 to Checked, and any other value
    /// leaves the box's current state untouched. It returns val unchanged so the value can be set
    /// and kept in one expression. A change of CheckState raises CheckStateChanged on the box.
    /// </summary>
    internal static int setCheck(CheckBox checkbox, int val)
    {
        switch (val)
        {
            case int.MinValue:
                checkbox.CheckState = CheckState.Indeterminate;
                break;
            case 0:
                checkbox.CheckState = CheckState.Unchecked;
                break;
            case 1:
                checkbox.CheckState = CheckState.Checked;
                break;
        }

        return val;
    }

    /// <summary>
    /// Compares exact runtime types, so a subclass of TextBox does not match TextBox. Both
    /// arguments must be non-null, or the GetType call throws NullReferenceException.
    /// </summary>
    internal static bool isSameType(Control active, object textBox)
    {
        return active.GetType() == textBox.GetType();
    }

    /// <summary>
    /// Selects every row by index between BeginUpdate and EndUpdate so the list redraws once. On an
    /// empty list it only clears the selection.
    /// </summary>
    internal static void selectAll(ListBox listbox)
    {
        int count = listbox.Items.Count;
        listbox.BeginUpdate();
        listbox.SelectedIndices.Clear();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                listbox.SelectedIndices.Add(i);
            }
        }

        listbox.EndUpdate();
    }

    /// <summary>
    /// Touches only the page's direct children. Controls nested in a panel or group box keep their
    /// own Enabled value but appear disabled while their container is. The page itself stays
    /// enabled.
    /// </summary>
    internal static void setPageEnabled(TabPage page, bool enabled)
    {
        foreach (Control control in page.Controls)
        {
            control.Enabled = enabled;
        }
    }
}
