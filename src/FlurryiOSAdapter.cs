/*
 * Overrides nothing, so it inherits all behaviour from BaseFlurryAdapter.
 */
using UnityEngine;

public class FlurryiOSAdapter : BaseFlurryAdapter<FlurryiOSAdapter>
{
}
