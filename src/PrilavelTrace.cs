using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  /// <summary>
  /// One trace definition (S2F23): trace ID, data sample period, total samples, reporting group
  /// size and the SVIDs to collect. get reads a definition back from the library of equipment eqid.
  /// </summary>
  public class PrilavelTrace : IDisposable
  {
    public int eqid = 0;            // gem equipment ID
    public string traceid = "";     // TRID
    public string dsper = "";       // DSPER (hhmmss or hhmmsscc)
    public int total_sample;        // TOTSMP
    public int group_size;          // REPGSZ
    public int svid_count;          // SVID count
    public uint[] svid_list = new uint[0];

    private bool disposed = false;

    public PrilavelTrace()
    {
      new_up();
    }

    public PrilavelTrace(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }

    ~PrilavelTrace()
    {
      Dispose();
      PrilavelDebug.OutLogN(191, -1);
    }

    public void Dispose()
    {
      if (!disposed)
      {
        clear();
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(191, 0);
      }
    }

    private void new_up()
    {
      PrilavelDebug.OutLogN(191, 1);
    }

    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(191);
    }

    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return PrilavelDebug.get_trace_count(191, ref nc, ref dc, ref fc);
    }

    /// <summary>
    /// Empties the definition (period, sample counts and SVID list); traceid and eqid are kept.
    /// </summary>
    public void clear()
    {
      dsper = "";
      total_sample = 0;
      group_size = 0;
      svid_count = 0;
      Array.Resize(ref svid_list, 0);
    }

    /// <summary>
    /// dst gets the same definition; its former SVIDs are replaced, not appended to.
    /// </summary>
    public void copy(ref PrilavelTrace dst)
    {
      if (dst == null) dst = new PrilavelTrace();
      if (ReferenceEquals(dst, this)) return;
      dst.clear();
      dst.eqid = eqid;
      dst.traceid = traceid;
      dst.dsper = dsper;
      dst.total_sample = total_sample;
      dst.group_size = group_size;
      dst.svid_count = svid_count;
      dst.svid_list = new uint[svid_count];
      if (svid_count > 0) Array.Copy(svid_list, dst.svid_list, svid_count);
    }

    /// <summary>
    /// Reads the trace definition traceid from the library. On failure the definition is left
    /// empty (with traceid set) and the negative library result is returned.
    /// </summary>
    public int get(string traceid)
    {
      clear();
      this.traceid = traceid;
      if (traceid == null || traceid == "") return -1;

      TTRACE_INFO info = new TTRACE_INFO();
      int ret = prilavel_api.GemGetTrInfo(eqid, traceid, ref info);
      if (ret < 0) return ret;

      if (info.trid != IntPtr.Zero) this.traceid = Marshal.PtrToStringAnsi(info.trid);
      dsper = info.dsper != IntPtr.Zero ? Marshal.PtrToStringAnsi(info.dsper) : "";
      total_sample = info.totsmp;
      group_size = info.repgsz;
      int count = info.svid_count;
      if (count > 0 && info.svid_list != IntPtr.Zero)
      {
        // svid_list holds count unsigned 32-bit IDs.
        int[] work = new int[count];
        Marshal.Copy(info.svid_list, work, 0, count);
        svid_list = new uint[count];
        for (int i = 0; i < count; i++) svid_list[i] = (uint)work[i];
        svid_count = count;
      }
      prilavel_lib.PrilavelFreeTTRACE_INFO(ref info);
      return ret;
    }
  }
}
