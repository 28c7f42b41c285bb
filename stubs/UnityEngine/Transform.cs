// Stand-in for the Unity engine: Transform, the hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Transform hierarchy: local values are stored, and world position and
	/// rotation are computed through the parent chain.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		public Transform parent
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Unlike Unity, reading parent can act: when the calling method's outermost
				// declaring type is the object's m_lazyGroup, Engine.GroupPart is called on this
				// transform first.
				Type script = gameObject.m_lazyGroup;
				if (m_parent != null && script != null)
				{
					Type caller = new System.Diagnostics.StackFrame(1).GetMethod().DeclaringType;
					while (caller != null && caller.DeclaringType != null) caller = caller.DeclaringType;
					if (caller == script) Engine.GroupPart(this);
				}
				return m_parent;
			}
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasLive = gameObject.isLive;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool isLive = gameObject.isLive;
			if (!wasLive && isLive) Engine.Activate(gameObject);
			else if (wasLive && !isLive) Engine.Deactivate(gameObject);
		}
		internal void AttachForClone(Transform p) { m_parent = p; p.m_children.Add(this); }
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

		/// <summary>Finds a child by name or path; under a blank placeholder a missing child is made blank.</summary>
		public Transform Find(string n)
		{
			Transform t = FindExisting(n);
			// Unlike Unity, which returns null for a missing child, under a placeholder each
			// missing step of the path is made as a blank child, so Find("a/b") with neither
			// present creates a and then b under it.
			if (t != null || !gameObject.isPlaceholder || string.IsNullOrEmpty(n)) return t;
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = cur.FindExisting(part);
				if (next == null)
				{
					GameObject child = new GameObject(part, false);
					child.transform.SetParent(cur, false);
					next = child.transform;
				}
				cur = next;
			}
			return cur;
		}
		public Transform FindChild(string n) { return Find(n); }
		internal Transform FindExisting(string n)
		{
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				if (part == "..") { cur = cur.m_parent; if (cur == null) return null; continue; }
				Transform next = null;
				foreach (Transform c in cur.m_children) if (c.name == part && !c.m_destroyed) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_localScale;
				for (Transform t = m_parent; t != null; t = t.m_parent) s = Vector3.Scale(s, t.m_localScale);
				return s;
			}
		}
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_localRotation * Vector3.Scale(p, m_localScale) + m_localPosition;
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			Vector3 r = Quaternion.Inverse(m_localRotation) * (local - m_localPosition);
			return new Vector3(Div(r.x, m_localScale.x), Div(r.y, m_localScale.y), Div(r.z, m_localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space) { position += space == Space.Self ? TransformDirection(v) : v; }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) m_localRotation = m_localRotation * q; else rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
