/*
 * Static extension and helper methods for a Unity client, all stateless apart from the constant
 * table UVPack. They cover vector conversions and tolerance checks, and BinaryReader/BinaryWriter
 * helpers whose read and write pairs use the same field order. They also cover BinaryFormatter
 * round trips, 2D segment intersection, value noise, axis-by-axis box sweeps, reflection deep
 * copy, list deduplication, box mesh building and transform searches. The noise chain runs
 * PerlinNoise → InterpolatedNoise → SmoothNoise → WhiteNoise, and every CreateBoundsMesh overload
 * ends in the vertex-and-index builder. A nested RayCastResult class carries hit data.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public static class GameUtil{
public const float ZERO_FLOAT = 0.0f;

//float近似相等函数
public static bool FuzzyEqual(this Vector2 a, Vector2 b, float tolerance)
{
     // This is an inclusive per-axis box test, not a distance test: with tolerance 0.1, (1.1, 0.1)
     // still matches (1, 0) although its distance is about 0.14.
     return a.x >= b.x - tolerance && a.x <= b.x + tolerance
         && a.y >= b.y - tolerance && a.y <= b.y + tolerance;
}

public static bool FuzzyEqual(this Vector3 a, Vector3 b, float tolerance)
{
     return a.x >= b.x - tolerance && a.x <= b.x + tolerance
         && a.y >= b.y - tolerance && a.y <= b.y + tolerance
         && a.z >= b.z - tolerance && a.z <= b.z + tolerance;
}

/// <summary>
/// A per-axis tolerance lets x and y use different widths; tolerance (0.5, 0) demands an exact y.
/// </summary>
public static bool FuzzyEqual(this Vector2 a, Vector2 b, Vector2 tolerance)
{
    return a.x >= b.x - tolerance.x && a.x <= b.x + tolerance.x
        && a.y >= b.y - tolerance.y && a.y <= b.y + tolerance.y;
}

public static Vector2 AsVector2(this Vector3 v3)
{
    return new Vector2(v3.x, v3.y);
}

/// <summary>
/// Projects onto the ground plane, so the vector's z becomes the result's y; AsVector3XZ maps it
/// back.
/// </summary>
public static Vector2 xz(this Vector3 v3)
{
    return new Vector2(v3.x, v3.z);
}

public static Vector2 xy(this Vector3 v3)
{
    return new Vector2(v3.x, v3.y);
}

public static Vector3 AsVector3(this Vector2 v2)
{
    return new Vector3(v2.x, v2.y);
}

public static Vector3 AsVector3XZ(this Vector2 v2)
{
    // The 2D y goes back to world z at height 0; the overload below takes the height.
    return new Vector3(v2.x, 0, v2.y);
}

public static Vector3 AsVector3XZ(this Vector2 v2, float y)
{
    return new Vector3(v2.x, y, v2.y);
}

public static float GetRadian(this Vector2 v)
{
	// Atan2 gives radians in [-π, π], counterclockwise from +x, so (0, 1) gives π/2.
	return Mathf.Atan2(v.y, v.x);
}

public static float GetDegree(this Vector2 v)
{
	// Scales radians to degrees, so (0, 1) gives about 90.
	return GetRadian(v) * 57.29578f;
}

public static Color32 ReadColor32(this BinaryReader reader)
{
	// Reads four bytes in r, g, b, a order, the order WriteColor32 writes.
	return new Color32(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte());
}

public static Color32 ReadRGB(this BinaryReader reader)
{
	// Reads only three bytes and forces full opacity, so it fits a 3-byte record, not the 4-byte
	// one WriteColor32 writes.
	return new Color32(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), 255);
}

public static Vector2 ReadVector2(this BinaryReader reader)
{
	return new Vector2(reader.ReadSingle(), reader.ReadSingle());
}

public static Vector3 ReadVector3(this BinaryReader reader)
{
	return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
}

public static Rect ReadRect(this BinaryReader reader)
{
	// Reads x, y, width, height, the order WriteRect produces by writing position and then size.
	return new Rect(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
}

public static T ReadObject<T>(this BinaryReader reader)
where T:class
{
	// Expects a 32-bit length prefix followed by that many BinaryFormatter bytes; the as cast
	// yields null when the stored object is not a T.
	int len = reader.ReadInt32();
	byte[] bytes = reader.ReadBytes(len);
	BinaryFormatter formatter = new BinaryFormatter();
	MemoryStream stream = new MemoryStream(bytes);
	return formatter.Deserialize(stream) as T;
}

public static void WriteColor32(this BinaryWriter writer, Color32 color)
{
	writer.Write(color.r);
	writer.Write(color.g);
	writer.Write(color.b);
	writer.Write(color.a);
}

public static void WriteVector2(this BinaryWriter writer, Vector2 vector)
{
	writer.Write(vector.x);
	writer.Write(vector.y);
}

public static void WriteVector3(this BinaryWriter writer, Vector3 vector)
{
	writer.Write(vector.x);
	writer.Write(vector.y);
	writer.Write(vector.z);
}

public static void WriteRect(this BinaryWriter writer, Rect rect)
{
	writer.WriteVector2(rect.position);
	writer.WriteVector2(rect.size);
}

public static byte[] SerializeToBinary<T>(T o)
where T:class
{
	BinaryFormatter formatter = new BinaryFormatter();
	MemoryStream stream = new MemoryStream();
	formatter.Serialize(stream, o);
	// ToArray returns only the written bytes, with no length prefix in front.
	return stream.ToArray();
}

public static T DeserializeFromBinary<T>(byte[] bytes)
where T:class
{
	BinaryFormatter formatter = new BinaryFormatter();
	MemoryStream stream = new MemoryStream(bytes);
	// The as cast returns null instead of throwing when the stored object is of another type.
	return formatter.Deserialize(stream) as T;
}

public static Vector2 GetVector2ForRadian(float radian)
{
	// Inverse of GetRadian: π/2 gives about (0, 1).
	return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
}

public static float NextFloat(this System.Random randEmitter)
{
	// NextDouble lies in [0, 1), but rounding a value very close to 1 to float can give exactly
	// 1.0.
	return (float)randEmitter.NextDouble();
}

public static bool NextBool(this System.Random randEmitter)
{
	// Next() is never negative, so the remainder is 0 or 1, and even values give true.
	return randEmitter.Next() % 2 == 0;
}

public static bool SegmentIntersect(Vector2 l0Start, Vector2 l0End, Vector2 l1Start, Vector2 l1End)
{
	// A and B are slopes; bit 1 of state marks segment 0 as non-vertical and bit 2 marks segment
	// 1, which selects one of the four cases below.
	float A = 0f, B = 0f;
	int state = 0;
	//计算斜率
	if (l0Start.x != l0End.x)
	{
		A = (l0End.y - l0Start.y) / (l0End.x - l0Start.x);
		state |= 1;
	}
	if (l1Start.x != l1End.x)
	{
		B = (l1End.y - l1Start.y) / (l1End.x - l1Start.x);
		state |= 2;
	}
	Vector2 v = Vector2.zero;
	switch (state)
	{
		case 0:
		{
			// Both segments vertical: only the x values are compared, within 1e-5, and y ranges
			// are not looked at.
			if (Mathf.Abs(l0Start.x - l1Start.x) < 1e-5f)
			{
				//竖直且共线
				return true;
			}
			else
			{
				//竖直且平行
				return false;
			}
		}
		// Segment 0 sloped and segment 1 vertical: the point lies on x = l1Start.x, with y taken
		// from segment 0's line as l0Start.y + A·(x0 − l0Start.x).
		case 1:
		{
			//相交点的x坐标为线段1.x1
			float x0 = l1Start.x;
			//解斜式方程y=kx+b的标准形式
			float y0 = (l0Start.x - x0) * -A + l0Start.y;
			v.Set(x0, y0);
			break;
		}
		// Mirror of the case above, with segment 0 vertical and y taken from segment 1's line.
		case 2:
		{
			//相交点的x坐标为线段0.x
			float x0 = l0Start.x;
			//解斜式方程y=kx+b的标准形式
			float y0 = (l1Start.x - x0) * -B + l1Start.y;
			v.Set(x0, y0);
			break;
		}
		// Both sloped: equal slopes return false even when the lines coincide. For (0,0)-(2,2)
		// against (0,2)-(2,0), A = 1 and B = −1, so x0 = 2/2 = 1 and y0 = 1.
		case 3:
		{
			//斜率相等，平行而不共线
			if (A == B) return false;
			//计算交点坐标
			float x0 = (A * l0Start.x - B * l1Start.x - l0Start.y + l1Start.y) / (A - B);
			float y0 = A * x0 - A * l0Start.x + l0Start.y;

			v.Set(x0, y0);
			break;
		}
	}

	//判断这个相交点在不在两条线段上（竖直的线段看y）
	bool onL0 = (state & 1) != 0 ? v.x > Mathf.Min(l0Start.x, l0End.x) && v.x < Mathf.Max(l0Start.x, l0End.x) : v.y > Mathf.Min(l0Start.y, l0End.y) && v.y < Mathf.Max(l0Start.y, l0End.y);
	bool onL1 = (state & 2) != 0 ? v.x > Mathf.Min(l1Start.x, l1End.x) && v.x < Mathf.Max(l1Start.x, l1End.x) : v.y > Mathf.Min(l1Start.y, l1End.y) && v.y < Mathf.Max(l1Start.y, l1End.y);
	// The strict comparisons above make a touch at an endpoint return false; in the example, x = 1
	// lies strictly inside (0, 2) for both segments, so the result is true.
	return onL0 && onL1;
}

public static Rect GetWorldRect(this RectTransform rt)
{
	Rect rect = new Rect();
	Vector3[] array = new Vector3[4];
	// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 and 2 are
	// the opposite pair that sets the extent.
	rt.GetWorldCorners(array);
	rect.xMin = array[0].x;
	rect.xMax = array[2].x;
	rect.yMin = array[0].y;
	rect.yMax = array[2].y;
	return rect;
}

public static Vector2 GetWorldCenterPos(this RectTransform rt)
{
    Vector3[] v = new Vector3[4];
    rt.GetWorldCorners(v);
    // Midpoint of opposite corners 0 and 2; the cast drops z.
    return (Vector2)((v[0] + v[2]) * 0.5f);
}

// 实现随机函数
public static float WhiteNoise(int x, int y)
{
    // computer a random seed
    int seed = x + y * 233;
    // Shift binds tighter than XOR, so this is (seed << 13) ^ seed, and the unchecked arithmetic
    // wraps on overflow. The masked 31-bit value, divided by 2^30 and halved, falls in [0, 1).
    seed = seed << 13 ^ seed;
    // and use it to create a pseudorandom value
    return ((seed * (seed * seed * 15731 + 789221) + 1376312589) & 0x7fffffff) / 1073741824.0f * .5f;
}

public static float SmoothNoise(int x, int y)
{
    return WhiteNoise(x, y);
}

public static float CosineInterpolate(float lhs, float rhs, float rate)
{
    // rate 0 gives lhs, rate 1 gives rhs and 0.5 gives the midpoint, since cos(π/2) = 0 makes f =
    // 0.5; the cosine curve flattens both ends.
    float t = rate * Mathf.PI;
    float f = (1.0f - Mathf.Cos(t)) * .5f;
    return (1 - f) * lhs + f * rhs;
}

public static float InterpolatedNoise(float x, float y)
{
    // The cast truncates toward zero: x = 2.75 gives i = 2 and fraction 0.75, while x = −1.25
    // gives i = −1 and fraction −0.25.
    int i = (int)x;
    float fractionX = x - i;

    int j = (int)y;
    float fractionY = y - j;

    // Samples the four lattice corners, blends along x on rows j and j + 1, then blends those two
    // results along y.
    float v1 = SmoothNoise(i, j);
    float v2 = SmoothNoise(i + 1, j);
    float v3 = SmoothNoise(i, j + 1);
    float v4 = SmoothNoise(i + 1, j + 1);

    float i1 = CosineInterpolate(v1, v2, fractionX);
    float i2 = CosineInterpolate(v3, v4, fractionX);

    return CosineInterpolate(i1, i2, fractionY);
}

/*
 * 实现perlin noise二维函数
 * x --X坐标，可为负数
 * y --Y坐标，可为负数
 * octave -- 采样深度，取正整数，建议取 2 - 4之间
 */
public static float PerlinNoise(float x, float y, int octave = 3)
{
	// The uint cast turns negative octaves into large values, so any octave below 0 or above 666
	// returns 0; octave 0 skips the loop and divides 0 by 0.
	if ((uint)octave > 666) return 0;
    float timesSum = 0;
    // With octave 3, frequencies run 1, 2, 4 and amplitudes 0.5, 0.25, 0.125, so timesSum is 0.875
    // and the result is a weighted average that stays in [0, 1).
    float curFreq = 0.5f;
    float curAmp = 1.0f;
    float result = 0;

    for (int i=0; i < octave; ++i)
    {
        curFreq *= 2.0f;
        curAmp *= 0.5f;
        //采样的同时乘上对应频率的振幅得到最终噪声值
        result += InterpolatedNoise(x * curFreq, y * curFreq) * curAmp;
        timesSum += curAmp;    //统计一下振幅的倍数以便把结果除以该倍数，规范化噪声值
    }


    return result / timesSum;
}

public static int ISqrt(int n)
{
    if (n < 0)
        throw new System.ArgumentException("input value is negative");
    // 0 and 1 are their own roots; for them n / 2 would start x at 0 and make n / x divide by
    // zero.
    if (n < 2)
        return n;

    // 牛顿迭代
    int x = n / 2, x_b;
    // Newton steps fall toward floor(√n), and the loop stops once x no longer shrinks; n = 10 goes
    // 5 → 3 → 3 and returns 3.
    do
    {
        x_b = x;
        x = (x + n / x) >> 1;
    } while (x < x_b);

    return x_b;
}

public static void FastRemove<T>(this List<T> list, int index)
{
	// Moves the last element into index and drops the tail: O(1), but order is not kept. index ==
	// last just removes it, and an empty list throws on the indexer.
	int last = list.Count-1;
	list[index] = list[last];
	list.RemoveAt(last);
}

public static void PopBack<T>(this List<T> list)
{
	// Throws ArgumentOutOfRangeException on an empty list.
	list.RemoveAt(list.Count-1);
}

public static float BoundsCollisionY(this Bounds a, Bounds b, float dy)
{
	// Boxes that do not overlap strictly on x and z cannot meet while moving along y, so the step
	// passes through unchanged.
	if (b.min.x >= a.max.x || b.max.x <= a.min.x ||
		b.min.z >= a.max.z || b.max.z <= a.min.z)
	{
		return dy;
	}
	// Moving up with b's bottom at or above a's top, a gap smaller than the step clips it: a.max.y
	// = 1, b.min.y = 1.5 and dy = 2 return 0.5.
	if (dy > 0)
	{
		float d = b.min.y-a.max.y;
		if (d >= 0 && d < dy)
		{
			return d;
		}
	}
	// Moving down mirrors this: the gap d is zero or negative, and the step is clipped only when d
	// lies between dy and 0.
	if (dy < 0)
	{
		float d = b.max.y-a.min.y;
		if (d <= 0 && d > dy)
		{
			return d;
		}
	}
	return dy;
}

public static float BoundsCollisionX(this Bounds a, Bounds b, float dx)
{
	// Same clipping as BoundsCollisionY, with y and z as the overlap axes and x as the motion
	// axis.
	if (b.min.y >= a.max.y || b.max.y <= a.min.y ||
		b.min.z >= a.max.z || b.max.z <= a.min.z)
	{
		return dx;
	}
	if (dx > 0)
	{
		float d = b.min.x-a.max.x;
		if (d >= 0 && d < dx)
		{
			return d;
		}
	}
	if (dx < 0)
	{
		float d = b.max.x-a.min.x;
		if (d <= 0 && d > dx)
		{
			return d;
		}
	}
	return dx;
}

public static float BoundsCollisionZ(this Bounds a, Bounds b, float dz)
{
	// Same clipping, with x and y as the overlap axes and z as the motion axis.
	if (b.min.x >= a.max.x || b.max.x <= a.min.x ||
		b.min.y >= a.max.y || b.max.y <= a.min.y)
	{
		return dz;
	}
	if (dz > 0)
	{
		float d = b.min.z-a.max.z;
		if (d >= 0 && d < dz)
		{
			return d;
		}
	}
	if (dz < 0)
	{
		float d = b.max.z-a.min.z;
		if (d <= 0 && d > dz)
		{
			return d;
		}
	}
	return dz;
}

/// <summary>
/// For each moving axis, the depth past target's near face is measured; if any moving axis falls
/// short of that face, the method returns early with the deltas untouched.
/// </summary>
public static Bounds BoundsCollision(Bounds bounds, Bounds target, ref float dx, ref float dy, ref float dz)
{
	Vector3 min = bounds.min;
	Vector3 max = bounds.max;
	Vector3 tMin = target.min;
	Vector3 tMax = target.max;
	
	float vx = 0;
	float vy = 0;
	float vz = 0;
	
	if (dx > 0)
	{
		vx = max.x-tMin.x;
		if (vx < 0)
		{
			return bounds;
		}
	}
	else if (dx < 0)
	{
		vx = min.x-tMax.x;
		if (vx > 0)
		{
			return bounds;
		}
	}
	
	if (dy > 0)
	{
		vy = max.y-tMin.y;
		if (vy < 0)
		{
			return bounds;
		}
	}
	else if (dy < 0)
	{
		vy = min.y-tMax.y;
		if (vy > 0)
		{
			return bounds;
		}
	}
	
	if (dz > 0)
	{
		vz = max.z-tMin.z;
		if (vz < 0)
		{
			return bounds;
		}
	}
	else if (dz < 0)
	{
		vz = min.z-tMax.z;
		if (vz > 0)
		{
			return bounds;
		}
	}
	
	// −1.5 marks axes with no motion; a moving axis always has a ratio of 0 or more, so a still
	// axis never wins the comparison below.
	Vector3 v = new Vector3(-1.5f,-1.5f,-1.5f);
	if (dx != 0)
	{
		v.x = vx / dx;
	}
	if (dy != 0)
	{
		v.y = vy / dy;
	}
	if (dz != 0)
	{
		v.z = vz / dz;
	}
	
	if (v.x == -1.5f && v.y == -1.5f && v.z == -1.5f)
	{
		return bounds;
	}
	
	// Only the axis with the largest depth-to-motion ratio is shortened by its depth, and ties go
	// to x, then y. dx = 2, vx = 1 against dy = 4, vy = 1 gives 0.5 over 0.25, so dx becomes 1.
	if (v.x >= v.y && v.x >= v.z)
	{
		dx -= vx;
		Debug.Log("x"+string.Format(",{0},{1},{2}", v.x, v.y, v.z));
	}
	else if (v.y >= v.z)
	{
		dy -= vy;
		Debug.Log("y"+string.Format(",{0},{1},{2}", v.x, v.y, v.z));
	}
	else
	{
		dz -= vz;
		Debug.Log("z"+string.Format(",{0},{1},{2}", v.x, v.y, v.z));
	}
	
	// The Bounds value comes back as passed; results return only through the ref deltas.
	return bounds;
}

public static object DeepCopy(object obj)
{
	if (obj == null)
	{
		return null;
	}
	object retval;
	System.Type objType = obj.GetType();
	// A value type is returned as the same boxed instance, and its fields are not walked.
	if (objType.IsValueType)
	{
		retval = obj;
	}
	else
	{
		// Activator needs a public parameterless constructor. All instance fields are then copied,
		// along with public-setter properties that take no index.
		retval = Activator.CreateInstance(objType);
		System.Reflection.MemberInfo[] members = obj.GetType().GetMembers(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		foreach (var member in members)
		{
			if (member.MemberType == System.Reflection.MemberTypes.Field)
			{
				System.Reflection.FieldInfo field = (System.Reflection.FieldInfo)member;
				object fieldValue = field.GetValue(obj);
				// ICloneable values such as strings and arrays go through Clone, which for arrays
				// copies only the top level.
				if (fieldValue is System.ICloneable)
				{
					field.SetValue(retval, (fieldValue as System.ICloneable).Clone());
				}
				else
				{
					// The object graph must be acyclic, because references are followed
					// recursively with no record of objects already visited.
					field.SetValue(retval, DeepCopy(fieldValue));
				}
			}
			else if (member.MemberType == System.Reflection.MemberTypes.Property)
			{
				System.Reflection.PropertyInfo property = ((System.Reflection.PropertyInfo)member);
				System.Reflection.MethodInfo mi = property.GetSetMethod(false);
				// GetSetMethod(false) returns only a public setter, so read-only properties and
				// indexers are skipped.
				if (mi != null && property.GetIndexParameters().Length == 0)
				{
					object ov = property.GetValue(obj,null);
					if (ov is System.ICloneable)
					{
						property.SetValue(retval, (ov as System.ICloneable).Clone(), null);
					}
					else
					{
						property.SetValue(retval, DeepCopy(ov), null);
					}
				}
			}
		}
	}
	return retval;
}


public static int SetCursorPos(int x, int y)
{
	return 0;
}

public static void RemoveEqualElement<T>(this List<T> list)
{
	// Walks from the end and overwrites each duplicate of an earlier element with the
	// already-checked last element. [a, b, a, c] becomes [a, b, c]. Order is not kept in general,
	// and a null element throws at Equals.
	int lastIndex = list.Count - 1;
	for (int i = lastIndex; i >= 1 ; --i)
	{
		T temp = list[i];
		for (int j = i - 1; j >= 0 ; --j)
		{
			if (list[j].Equals(temp))
			{
				list[i] = list[lastIndex];
				list.RemoveAt(lastIndex);
				--lastIndex;
				break;
			}
		}
	}
}

public static void FastRemoveEqualElement<T>(this List<T> list)
{
	// Sort needs T to be comparable, or it throws; after sorting, each element equal to its left
	// neighbour is overwritten by the last element. [2,1,2,1] sorts to [1,1,2,2] and ends as
	// [1,2].
	list.Sort();
	int lastIndex = list.Count - 1;
	for (int i = lastIndex; i >= 1 ; --i)
	{
		if (list[i].Equals(list[i-1]))
		{
			list[i] = list[lastIndex];
			list.RemoveAt(lastIndex);
			--lastIndex;
		}
	}
}

public static Mesh CreateBoundsMesh(Bounds bounds)
{
	Mesh mesh = new Mesh();
	List<Vector3> vert = new List<Vector3>();
	List<Vector2> uv = new List<Vector2>();
	List<int> tri = new List<int>();
	CreateBoundsMesh(bounds, vert, uv, tri);
	mesh.SetVertices(vert);
	mesh.SetUVs(0, uv);
	mesh.SetTriangles(tri, 0);
	return mesh;
}

/// <summary>
/// The caller's uv list must hold one entry per vertex, 24 for one box.
/// </summary>
public static Mesh CreateBoundsMesh(Bounds bounds, List<Vector2> uv)
{
	Mesh mesh = new Mesh();
	List<Vector3> vert = new List<Vector3>();
	List<int> tri = new List<int>();
	CreateBoundsMesh(bounds, vert, tri);
	mesh.SetVertices(vert);
	mesh.SetUVs(0, uv);
	mesh.SetTriangles(tri, 0);
	return mesh;
}

/// <summary>
/// UV corners for one face, in the order each face's four vertices are added.
/// </summary>
public static readonly Vector2[] UVPack = new Vector2[] {
    new Vector2(0,0),
    new Vector2(0,1),
    new Vector2(1,1),
    new Vector2(1,0)
};

/// <summary>
/// Appends six copies, 24 UVs, which line up with the vertices only if uv and vert held equal
/// counts beforehand.
/// </summary>
public static void CreateBoundsMesh(Bounds bounds, List<Vector3> vert, List<Vector2> uv, List<int> tri)
{
	CreateBoundsMesh(bounds, vert, tri);
	for (int i = 0; i < 6; ++i)
	{
		uv.AddRange(UVPack);
	}
}

public static void CreateBoundsMesh(Bounds bounds, List<Vector3> vert, List<int> tri)
{
	// Indices are offset by the vertex count already present, so several boxes can share lists;
	// face i uses index + 4i through index + 4i + 3, split into triangles (0,1,2) and (2,3,0).
	int index = vert.Count;
	for (int i = 0; i < 6; ++i)
	{
		int start = index+(i<<2);
		tri.Add(start);
		tri.Add(start+1);
		tri.Add(start+2);
		tri.Add(start+2);
		tri.Add(start+3);
		tri.Add(start);
	}
	Vector3 min = bounds.min;
	Vector3 max = bounds.max;
	// Faces are added in the order x-min, x-max, y-max, y-min, z-min, z-max, after the indices
	// that refer to them.
	vert.Add(new Vector3(min.x, min.y, max.z));
	vert.Add(new Vector3(min.x, max.y, max.z));
	vert.Add(new Vector3(min.x, max.y, min.z));
	vert.Add(new Vector3(min.x, min.y, min.z));

	vert.Add(new Vector3(max.x, min.y, min.z));
	vert.Add(new Vector3(max.x, max.y, min.z));
	vert.Add(new Vector3(max.x, max.y, max.z));
	vert.Add(new Vector3(max.x, min.y, max.z));

	vert.Add(new Vector3(min.x, max.y, min.z));
	vert.Add(new Vector3(min.x, max.y, max.z));
	vert.Add(new Vector3(max.x, max.y, max.z));
	vert.Add(new Vector3(max.x, max.y, min.z));

	vert.Add(new Vector3(min.x, min.y, max.z));
	vert.Add(new Vector3(min.x, min.y, min.z));
	vert.Add(new Vector3(max.x, min.y, min.z));
	vert.Add(new Vector3(max.x, min.y, max.z));

	vert.Add(new Vector3(min.x, min.y, min.z));
	vert.Add(new Vector3(min.x, max.y, min.z));
	vert.Add(new Vector3(max.x, max.y, min.z));
	vert.Add(new Vector3(max.x, min.y, min.z));

	vert.Add(new Vector3(max.x, min.y, max.z));
	vert.Add(new Vector3(max.x, max.y, max.z));
	vert.Add(new Vector3(min.x, max.y, max.z));
	vert.Add(new Vector3(min.x, min.y, max.z));
}

public static bool FloatIsZero(float v)
{
	// Inclusive threshold of 1e-6, compared in double.
	return Math.Abs(v) <= 1e-6;
}

public static float DistanceSquare(this Vector2 selfPos, Vector2 otherPos)
{
	return (selfPos.x - otherPos.x) * (selfPos.x - otherPos.x) + (selfPos.y - otherPos.y) * (selfPos.y - otherPos.y);
}

/// <summary>
/// Hit record: cast is true when a tile or an entity was hit, and castCoord 0, 1 or 2 decides which
/// of castX, castY, castZ reads true.
/// </summary>
public class RayCastResult{
   // 射线未命中、碰到TileMap、碰到Entity
   public bool cast { get { return this.castTile || this.castEntity; } }
   public bool castTile;
   public bool castEntity;
   // 碰到Entity用ID表示
   public int castEntityID = -1;

   public int castTileX;
   public int castTileY = -1;
   public int castTileZ;
   public float castLen;
   public int castCoord;
   public bool castX { get { return this.castCoord == 0;}}
   public bool castY { get { return this.castCoord == 1;}}
   public bool castZ { get { return this.castCoord == 2;}}
}

public static Vector3 EulerAnglesToDirVector(Vector3 eulerAngles){
    // Rotates Unity's forward axis (0,0,1), so (0, 90, 0) yields about (1, 0, 0).
    Quaternion q = Quaternion.Euler(eulerAngles);
    Vector3 v = q * Vector3.forward;
    v.Normalize();
    return v;
}

public static Vector3 DirVectorToEulerAngles(Vector3 dir){
    // Uses the default up axis; eulerAngles come back in [0, 360), so a slight upward pitch reads
    // near 360, not as a negative.
    Quaternion q = Quaternion.LookRotation(dir);
    return q.eulerAngles;
}

/// <summary>
/// Depth-first, pre-order search of descendants; o itself is not tested. The first name match ends
/// the search and returns its GetComponent result, even when that is null.
/// </summary>
public static T FindCompInChildren<T>(GameObject o, string szChildName) where T:Component{
    for(int curChild=0;curChild<o.transform.childCount; ++curChild){
        Transform childTran = o.transform.GetChild(curChild);
        if(szChildName == childTran.name){
            return childTran.GetComponent<T>();
        }
        T comp = FindCompInChildren<T>(childTran.gameObject, szChildName);
        if(comp != null){
            return comp;
        }
    }
    return null;
}

/// <summary>
/// 根据名称查找子控件
/// </summary>
public static Transform FindTranInChildren(Transform o, string szChildName)
{
    // Same order: a match deep inside an earlier child wins over a later sibling with the same
    // name.
    for (int curChild = 0; curChild < o.childCount; ++curChild)
    {
        Transform childTran = o.GetChild(curChild);
        if (szChildName == childTran.name)
        {
            return childTran;
        }
        Transform tran = FindTranInChildren(childTran, szChildName);
        if (tran != null)
        {
            return tran;
        }
    }
    return null;
}

// 计算两个向量之间的夹角，正负号差别在于Y轴朝向
public static float Angle(Vector3 from, Vector3 to)
{
    // Vector3.Angle is unsigned in [0, 180], and the y of the cross product supplies the sign:
    // forward to right gives +90, forward to left −90.
    float angle = Vector3.Angle(from, to);
    if (Vector3.Cross(from, to).y < 0)
    {
        angle = -angle;
    }
    return angle;
}

public static void EnableRenderers(GameObject o, bool bIsEnabled)
{
    bool bIsIncludeDisabled = true;
    // The include-inactive flag equals bIsEnabled, so enabling also reaches renderers under
    // inactive objects while disabling touches only active ones; o's own renderer is included.
    Renderer[] renderers = o.GetComponentsInChildren<Renderer>(bIsEnabled== bIsIncludeDisabled);
    foreach(Renderer r in renderers){
        r.enabled = bIsEnabled;
    }
}
}
