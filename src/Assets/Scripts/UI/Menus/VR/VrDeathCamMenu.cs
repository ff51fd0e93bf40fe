/*
 * Shows a whole-second respawn countdown against the networked clock, with RespawnTime holding the
 * absolute NetplayManager time of the respawn.
 */
using DerbyBase.UI.Menus;
using AlvoLor.Networking;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.UI.Menus.VR
{
	public class VrDeathCamMenu : DeathCamMenu
	{
		public Text RespawnTimeText;

		public float RespawnTime
		{
			get;
			set;
		}

		private int prevRespawnTimeLeftSec;

		protected override void Update()
		{
			base.Update();

			// For example, RespawnTime 10 at time 7.2 gives ceil(2.8) = 3. The text is rewritten
			// only when this number changes, and never when it is 0.
			int respawnTimeLeftSec = Mathf.CeilToInt(RespawnTime - NetplayManager.Time);
			if (respawnTimeLeftSec == prevRespawnTimeLeftSec || respawnTimeLeftSec == 0)
			{
				return;
			}

			RespawnTimeText.text = string.Format("Respawning in {0}...", respawnTimeLeftSec);
			prevRespawnTimeLeftSec = respawnTimeLeftSec;
		}
	}
}
