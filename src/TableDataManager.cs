/*
 * Provides two data helpers. BinStream reads values from the front of a byte list and removes the
 * bytes it used, so the next call continues after them. It turns values back into bytes with
 * BitConverter in machine byte order. DataTable splits tab-separated text into DataRow lines,
 * dropping blank lines and lines that start with //, and DataRow hands out its cells in order
 * through the Pull overloads, where the argument only picks the return type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using PririTo;

#region 转二进制工具
/// <summary>
/// 二进制工作类
/// </summary>
public class BinStream
{
    #region 读取
    /// <summary>
    /// 获取布尔类型
    /// </summary>
    /// <param name="_lst">列表</param>
    /// <returns>返回布尔类型</returns>
    public static bool GetBool(List<byte> _lst)
    {
        // Reads from index 0 and then removes the bytes it used, so reads must follow the order
        // the values were written.
        bool i = BitConverter.ToBoolean(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 1);
        return i;
    }

    /// <summary>
    /// 获取Int32类型
    /// </summary>
    /// <param name="_lst">列表</param>
    /// <returns>返回Int32类型</returns>
    public static Int32 GetInt32(List<byte> _lst)
    {
        // Needs at least 4 bytes left, otherwise BitConverter throws. Bytes are in machine order,
        // which is little-endian on most platforms.
        int i = BitConverter.ToInt32(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 4);
        return i;
    }

    public static UInt32 GetUInt32(List<byte> _lst)
    {
        UInt32 i = BitConverter.ToUInt32(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 4);
        return i;
    }
    public static Int16 GetInt16(List<byte> _lst)
    {
        Int16 i = BitConverter.ToInt16(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 2);
        return i;
    }
    public static UInt16 GetUInt16(List<byte> _lst)
    {
        UInt16 i = BitConverter.ToUInt16(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 2);
        return i;
    }
    /// <summary>
    /// 获取Int64类型
    /// </summary>
    /// <param name="_lst">列表</param>
    /// <returns>返回Int64类型</returns>
    public static Int64 GetInt64(List<byte> _lst)
    {
        Int64 i = BitConverter.ToInt64(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 8);
        return i;
    }

    public static UInt64 GetUInt64(List<byte> _lst)
    {
        UInt64 i = BitConverter.ToUInt64(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 8);
        return i;
    }
    /// <summary>
    /// 获取字节类型
    /// </summary>
    /// <param name="_lst">列表</param>
    /// <returns>返回字节类型</returns>
    public static byte GetByte(List<byte> _lst)
    {
        byte i = _lst[0];
        _lst.RemoveRange(0, 1);
        return i;
    }

    /// <summary>
    /// 获取字符串类型
    /// </summary>
    /// <param name="_lst">列表</param>
    /// <param name="_len">长度</param>
    /// <returns>返回字符串类型</returns>
    public static string GetString(List<byte> _lst, int _len)
    {
        // Fixed-width field: exactly _len bytes are used even when the text is shorter, and the
        // zero padding and surrounding spaces are trimmed afterward.
        byte[] cs = _lst.GetRange(0, _len).ToArray();
        string i = Encoding.UTF8.GetString(cs);
        _lst.RemoveRange(0, _len);

        return i.TrimEnd('\0').Trim();
    }
    #endregion
    #region 写入  
    /// <summary>
    /// 获取字符串中写入的字节列表
    /// </summary>
    /// <param name="s">字符串</param>
    /// <param name="_len">长度</param>
    /// <returns>返回字节列表</returns>
    public static byte[] GetBytes(string s, int _len)
    {
        // Pads the UTF-8 bytes with zeros up to _len, the layout GetString reads back. Array.Copy
        // throws if the encoded string is longer than _len.
        byte[] cs = new byte[_len];
        byte[] tcs = Encoding.UTF8.GetBytes(s);
        Array.Copy(tcs, cs, tcs.Length);
        return cs;
    }
    public static byte[] GetBytes(UInt64 t)
    {
        return BitConverter.GetBytes(t);
    }
    public static byte[] GetBytes(Int64 t)
    {
        return BitConverter.GetBytes(t);
    }
    public static byte[] GetBytes(UInt16 t)
    {
        return BitConverter.GetBytes(t);
    }
    public static byte[] GetBytes(Int16 t)
    {
        return BitConverter.GetBytes(t);
    }
    public static byte[] GetBytes(Int32 t)
    {
        return BitConverter.GetBytes(t);
    }
    public static byte[] GetBytes(UInt32 t)
    {
        return BitConverter.GetBytes(t);
    }
    public static byte[] GetBytes(bool t)
    {
        return BitConverter.GetBytes(t);
    }
    #endregion
}
#endregion

#region 配表转化工具
/// <summary>
/// 表行
/// </summary>
public class DataRow : List<string>
{
    /// <summary>
    /// Index of the next cell to hand out. Every Pull overload advances it by one, and reading past
    /// the last cell throws.
    /// </summary>
    private int m_iPullIndex = 0;
    /// <summary>
    /// Cells are split on tabs only, and two tabs in a row give an empty cell.
    /// </summary>
    public DataRow(string data) : base(data.Split('\t')) { }
    public string Pull()
    {
        return this[m_iPullIndex++];
    }
    /// <summary>
    /// 拉去字节
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public byte Pull(byte t)
    {
        string str = Pull();
        return Convert.ToByte(str);
    }

    /// <summary>
    /// 拉去浮点
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public float Pull(float t)
    {
        string str = Pull();
        return Convert.ToSingle(str);
    }
    /// <summary>
    /// 拉去浮点数组
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public float[] Pull(float[] t)
    {
        // Array values share one tab cell, separated by commas, so "1.5,2" gives {1.5, 2}.
        string[] strs = Pull().Split(',');
        float[] values = new float[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            values[i] = float.Parse(strs[i]);
        }
        return values;
    }
    /// <summary>
    /// 拉去整形数组
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public int[] Pull(int[] t)
    {
        string[] strs = Pull().Split(',');
        int[] values = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            values[i] = int.Parse(strs[i]);
        }
        return values;
    }
    /// <summary>
    /// 拉去字符串
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public string[] Pull(string[] t)
    {
        return Pull().Split(',');
    }
    /// <summary>
    /// 拉去布尔
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public bool Pull(bool t)
    {
        // Pull(1) calls the int overload, so the cell is parsed as an integer and any non-zero
        // value is true: "0" gives false and "2" gives true.
        return Convert.ToBoolean(Pull(1));
    }
    /// <summary>
    /// 拉去整形
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public int Pull(int t)
    {
        return Convert.ToInt32(Pull());
    }
    /// <summary>
    /// 拉去枚举
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public Enum Pull(Enum t)
    {
        // The enum type comes from the runtime type of the argument, so any value of the wanted
        // enum works. The cell may hold a member name or a number.
        return (Enum)Enum.Parse(t.GetType(), Pull());
    }
}
/// <summary>
/// 表数据
/// </summary>
public class DataTable : List<DataRow>
{
    public DataTable(string data)
    {
        // Carriage returns are removed first, so Windows line endings split the same way as Unix
        // ones.
        string[] datas = data.Replace("\r", "").Split('\n');
        for (int i = 0; i < datas.Length; i++)
        {
            if (datas[i].StartsWith("//") || string.IsNullOrEmpty(datas[i]))
                continue;
            // Only spaces are trimmed from the ends, so a leading or trailing tab still creates an
            // empty cell.
            Add(new DataRow(datas[i].Trim(' ')));
        }

    }
}
#endregion
