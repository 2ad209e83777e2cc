using System;

namespace ObdeLia
{
  /// <summary>
  /// Equipment constants of one equipment id: the id count and the id/name list, read through
  /// the EC entry points of the GEM library, as StatusVariable does for status variables.
  /// </summary>
  public class PrilavelEC : IDisposable
  {
    public int eqid = 0;

    private bool disposed = false;

    public PrilavelEC(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelEC()
    {
      Dispose();
      PrilavelDebug.OutLogN(23, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(23, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(23, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(23);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(23, ref nc, ref dc, ref fc));
    }

    //===============================================================================
    // ID一覧取得
    //===============================================================================
    public int get_id_count()
    {
      int count;
      count = prilavel_api.GemGetEcCount(eqid);
      // A negative count from the library is reported as zero.
      if (count < 0) count = 0;
      return (count);
    }
    /// <summary>
    /// Returns the library's error code when the list fetch does not return ACK_OK.
    /// </summary>
    public int get_id_list(uint[] id_list, string[] name_list, int list_size)
    {
      IntPtr ptr;
      int ret;

      ptr = new IntPtr();
      ret = prilavel_api.GemGetEcList(eqid, ref ptr);
      if (ret == PrilavelDef.ACK_OK)
      {
        ret = PrilavelIdList.StoreBIN_DLIST(ptr, id_list, name_list, list_size);
      }
      return (ret);
    }
  }
}
