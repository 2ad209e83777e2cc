/*
 * Holds one slot's number, state, material id, substrate id and location as plain get/set
 * properties. Dispose blanks the three strings through clear. Construction, disposal and
 * finalization are logged to PrilavelDebug under trace id 8, and the static pair resets or reads
 * those counts.
 */
using System;

namespace ObdeLia
{
	public class PrilavelCarSlot: IDisposable
	{
		// ---------------------------- 属性
		private int slotState;
		public int state {
			get {return slotState;}
			set {slotState = value;}
		}

		private int slotId;
		public int SlotId {
			get {return slotId;}
			set {slotId = value;}
		}
		private string materialId;
		public string MaterialId {
			get {return materialId;}
			set {materialId = value;}
		}
		private string substrateId;
		public string substid {
			get {return substrateId;}
			set {substrateId = value;}
		}

		private string slotLocation;
		public string location {
			get {return slotLocation;}
			set {slotLocation = value;}
		}

		private bool disposed = false;

		// ---------------------------- 构造函数/析构函数
		public PrilavelCarSlot ()
		{
			// The default constructor leaves state and SlotId at 0 and the three strings null,
			// unlike clear, which sets them to empty.
			new_up();
		}

		public PrilavelCarSlot (int slotid, string substid, string mid, string loc)
		{
			state = 0;
			SlotId = slotid;
			this.substid = substid;
			this.MaterialId = mid;
			this.location = loc;
			new_up();
		}

		~PrilavelCarSlot ()
		{
			Dispose();
			PrilavelDebug.OutLogN(8, -1);
		}
		
		/// <summary>
		/// On the first call only, clear runs before finalization is suppressed; slot number and
		/// state keep their values.
		/// </summary>
		public void Dispose ()
		{
			if (true != this.disposed) {
				clear ();
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(8, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(8, 1);
		}

		// ==================================== 追踪相关
		#region 追踪
		/// <summary>
		/// 重置计数
		/// </summary>
		public static void reset_count ()
		{
			PrilavelDebug.reset_trace_count (8);
		}

		/// <summary>
		/// 获取计数
		/// </summary>
		/// <returns>类追踪函数总数</returns>
		public static int get_trace_count (ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count (8, ref nc, ref dc, ref fc);
		}
		#endregion

		// ==================================== 类方法
		#region 自用
		/// <summary>
		/// 清除信息
		/// </summary>
		public void clear ()
		{
			MaterialId = "";
			substid = "";
			location = "";
		}
		#endregion
	}
}
