/*
 * A callback telling an observer that a message with an id and a key was added.
 */
using UnityEngine;
using wrap;

namespace misaRex {
	public interface IMessageWindowObserver{
		void onAddMessage(int id, String key);
	}
}
