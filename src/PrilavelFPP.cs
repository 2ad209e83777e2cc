using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  //=========================================================================
  //PUBLIC CLASS :: PrilavelFPP
  //  Formatted process program (S7F23 / S7F25): PPID, MDLN, SOFTREV and
  //  the list of process commands (C-Code + parameters, PrilavelCCode).
  //=========================================================================
  public class PrilavelFPP : IDisposable {
    public string fppid   = "";     // Process Program ID
    public string mdln    = "";     // Equipment Model Type
    public string softrev = "";     // Software Revision
    public int    ccode_count;      // Process Command Count
    public PrilavelCCode [] ccode_list = new PrilavelCCode [0];
    private bool disposed = false;

    public PrilavelFPP() {
      new_up();
    }
    /// <summary>
    /// Reads the formatted process program fppid held for equipment eqid. When the library does
    /// not hold it, fppid is left empty, which the senders take as "not accepted".
    /// </summary>
    public PrilavelFPP(int eqid, string fppid) {
      new_up();
      get_info(eqid, fppid);
    }
    ~PrilavelFPP() {
      Dispose();
      PrilavelDebug.OutLogN(190, -1);
    }
    public void Dispose() {
      if (!disposed) {
        clear();
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(190, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(190, 1);
    }
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(190);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(190, ref nc, ref dc, ref fc);
    }

    // Disposes the process commands (their unmanaged C-Codes and parameters) and empties the list;
    // the ids are kept.
    private void clear() {
      for (int i = 0; i < ccode_count; i++) {
        if (ccode_list[i] != null) ccode_list[i].Dispose();
      }
      ccode_count = 0;
      Array.Resize(ref ccode_list, 0);
    }
    // Appends a command object that this FPP owns from now on.
    private void add_ccode(PrilavelCCode cc) {
      Array.Resize(ref ccode_list, ccode_count + 1);
      ccode_list[ccode_count++] = cc;
    }

    private int get_info(int eqid, string fppid) {
      clear();
      this.fppid = mdln = softrev = "";
      if (fppid == null || fppid == "") return -1;

      TFPP_INFO info = new TFPP_INFO();
      int ret = prilavel_api.GemGetFppInfo(eqid, fppid, ref info);
      if (ret < 0) return ret;
      setup_info(ref info);
      // A PPID missing from the reply keeps the one asked for.
      if (this.fppid == "") this.fppid = fppid;
      prilavel_lib.PrilavelFreeTFPP_INFO(ref info);
      return ret;
    }

    /// <summary>
    /// dst is emptied first and gets its own copies of every C-Code and parameter, so both objects
    /// can be disposed independently.
    /// </summary>
    public void copy(ref PrilavelFPP dst) {
      if (dst == null) dst = new PrilavelFPP();
      if (ReferenceEquals(dst, this)) return;
      dst.clear();
      dst.fppid   = fppid;
      dst.mdln    = mdln;
      dst.softrev = softrev;
      for (int i = 0; i < ccode_count; i++) {
        PrilavelCCode cc = new PrilavelCCode();
        ccode_list[i].copy(ref cc);
        dst.add_ccode(cc);
      }
    }

    /// <summary>
    /// Builds the native TFPP_INFO from this object: PPID, MDLN, SOFTREV, then one C-Code per
    /// command with its parameters. On failure info is already released and a negative value is
    /// returned; on success the caller frees it with PrilavelFreeTFPP_INFO.
    /// </summary>
    public int prepare_set(ref TFPP_INFO info) {
      prilavel_lib.PrilavelInitFppInfo(ref info, fppid ?? "", mdln ?? "", softrev ?? "", ccode_count);
      int ret = 0;
      for (int i = 0; i < ccode_count && ret >= 0; i++) {
        PrilavelCCode cc = ccode_list[i];
        IntPtr code = cc.ccode;
        IntPtr temp = IntPtr.Zero;
        int size = cc.ccode_size;
        if (code == IntPtr.Zero && cc.ccode_format == PRILAVEL_FORMAT.FA) {
          // An ASCII C-Code known only by its text is passed through a temporary ANSI copy.
          temp = code = Marshal.StringToCoTaskMemAnsi(cc.a_ccode ?? "");
          size = (cc.a_ccode ?? "").Length;
        }
        ret = prilavel_lib.PrilavelPutFppCCode(ref info, cc.ccode_format, size, size, code, cc.para_count);
        if (temp != IntPtr.Zero) Marshal.FreeCoTaskMem(temp);
        // The parameters go to the C-Code just put, addressed by its position i.
        for (int j = 0; j < cc.para_count && ret >= 0; j++) {
          PrilavelPPara p = cc.para_list[j];
          ret = prilavel_lib.PrilavelPutFppPParaInfo(ref info, i, p.format, p.size, p.size, p.value);
        }
      }
      if (ret < 0) {
        prilavel_lib.PrilavelFreeTFPP_INFO(ref info);
        return ret;
      }
      return 0;
    }

    /// <summary>
    /// Replaces the contents of this object with those of a native TFPP_INFO (S7F25 reply, S7F23
    /// decode or library table). All data is copied, so info can be freed afterwards.
    /// </summary>
    public void setup_info(ref TFPP_INFO info) {
      clear();
      fppid   = ptr_to_str(info.ppid);
      mdln    = ptr_to_str(info.mdln);
      softrev = ptr_to_str(info.softrev);
      int count = info.ccode_count;
      if (count <= 0 || info.ccode_list == IntPtr.Zero) return;

      // ccode_list is an array of count pointers, one per TFPP_CCODE.
      IntPtr[] cptr = new IntPtr[count];
      Marshal.Copy(info.ccode_list, cptr, 0, count);
      for (int i = 0; i < count; i++) {
        if (cptr[i] == IntPtr.Zero) continue;
        TFPP_CCODE cinfo = (TFPP_CCODE)Marshal.PtrToStructure(cptr[i], typeof(TFPP_CCODE));
        PrilavelCCode cc;
        if (cinfo.ccode == IntPtr.Zero) {
          cc = new PrilavelCCode();
          cc.ccode_format = cinfo.ccode_fmt;
        }
        else if (cinfo.ccode_fmt == PRILAVEL_FORMAT.FA) {
          cc = new PrilavelCCode(Marshal.PtrToStringAnsi(cinfo.ccode, Math.Max(cinfo.ccode_size, 0)));
        }
        else {
          cc = new PrilavelCCode(cinfo.ccode_fmt, Math.Max(cinfo.ccode_size, 0), cinfo.ccode);
        }

        int pcount = cinfo.ppara_count;
        if (pcount > 0 && cinfo.ppara != IntPtr.Zero) {
          // ppara_fmt and ppara_size are int arrays, ppara an array of value pointers, each with
          // pcount entries.
          int[] pfmt = new int[pcount];
          int[] psize = new int[pcount];
          IntPtr[] pval = new IntPtr[pcount];
          if (cinfo.ppara_fmt != IntPtr.Zero) Marshal.Copy(cinfo.ppara_fmt, pfmt, 0, pcount);
          if (cinfo.ppara_size != IntPtr.Zero) Marshal.Copy(cinfo.ppara_size, psize, 0, pcount);
          Marshal.Copy(cinfo.ppara, pval, 0, pcount);
          for (int j = 0; j < pcount; j++) {
            cc.add_para(pfmt[j], psize[j], pval[j]);
          }
        }
        add_ccode(cc);
      }
    }

    private static string ptr_to_str(IntPtr ptr) {
      if (ptr == IntPtr.Zero) return "";
      return Marshal.PtrToStringAnsi(ptr) ?? "";
    }
  }
}
