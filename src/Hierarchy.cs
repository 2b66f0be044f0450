/*
 * Returns the first root GameObject of the active scene with exactly that name, or null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ektishaf
{
	public static class Hierarchy
	{
		public static GameObject FindRoot(string name)
		{
			foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				if (root.name == name)
				{
					return root;
				}
			}
			return null;
		}
	}
}
