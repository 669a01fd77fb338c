/*
 * Overrides nothing, so each adapter call throws MissingMemberException from the base.
 */
using UnityEngine;

public class GameCenterAdapter : BaseGameCenterAdapter<GameCenterAdapter>
{
}
