using System;
using System.Runtime.InteropServices;	// Marshal API

namespace ObdeLia
{
	/// <summary>
	/// S3F28 (Port access mode set) response class
	/// </summary>
	public class PrilavelS3F28Response : IDisposable
	{
		public int eqid;

		//========================================
		/// <summary>
		/// Default constructor
		/// </summary>
		public PrilavelS3F28Response()
		{
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting
		/// </summary>
		/// <param name="eqid">Equipment ID</param>
		public PrilavelS3F28Response(int eqid)
		{
			this.eqid = eqid;
			new_up();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PrilavelS3F28Response()
		{
			Dispose();
			PrilavelDebug.OutLogN(137, -1);
		}

		/// <summary>
		/// Implementation of IDisposable interface
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				System.GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(137, 0);
			}
		}

		bool disposed = false;

		private void new_up()
		{
			PrilavelDebug.OutLogN(137, 1);
		}

		/// <summary>
		/// Static method: Clear internal operation counter
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(137);
		}

		/// <summary>
		/// Static method: Get internal operation counter
		/// </summary>
		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(137, ref nc, ref dc, ref fc);
		}

		//========================================
		/// <summary>
		/// S3F28 (Port access mode set) response
		/// </summary>
		/// <param name="trid">Transaction ID</param>
		/// <param name="rsp_class">PortAccess response data</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int response(uint trid, ref PrilavelPortAccessRsp rsp_class)
		{
			// Message setup uses the shared 1034-byte buffer, which also receives the built error
			// list, so a long list must fit in it.
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 3, 28, 0, text_ptr, text_ptr.Length);

			// S3F28 message content creation
			TACCESS_ERR_INFO acc_info = new TACCESS_ERR_INFO();
			// rsp_class.count drives the native list size and the loop, so it must not exceed the
			// length of rsp_class.list.
			int err_count = rsp_class.count;
			prilavel_lib.PrilavelInitTACCESS_ERR_INFO(ref acc_info, rsp_class.caack, err_count);
			for (int i = 0; i < err_count; i++)
			{
				prilavel_lib.PrilavelPutTACCESS_ERR_INFO(ref acc_info, rsp_class.list[i].port, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
			}
			prilavel_lib.PrilavelMakeS3F27Response(ref acc_info, ref prmsg, text_ptr, text_ptr.Length);

			// Send processing
			int status = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
			// The native error list is freed after the response call, on success and failure
			// alike.
			prilavel_lib.PrilavelFreeTACCESS_ERR_INFO(ref acc_info);
			return status;
		}

		// Private variables
		DSHMSG prmsg = new DSHMSG();
		byte[] text_ptr = new byte[1034];

		//========================================
	}
}
