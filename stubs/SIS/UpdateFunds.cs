// Stand-in for the shop package's funds label (SIS UpdateFunds): a script on a Text that shows the
// saved coins and what was last added.
using UnityEngine;
using UnityEngine.UI;

namespace SIS
{
	public class UpdateFunds : MonoBehaviour
	{
		string added = "";

		public void UpdateValue(string _added)
		{
			added = " (+" + _added + ")";
			Update();
		}

		void Update()
		{
			GetComponent<Text>().text = DBManager.GetFunds("coins") + added;
		}
	}
}
