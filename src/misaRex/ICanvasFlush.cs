/*
 * A single callback for implementers that flush a canvas when asked.
 */
using UnityEngine;

namespace misaRex
{
	public interface ICanvasFlush {
		void canvasFlush();
	}
}
