/*
 * Checks three ProGrids extension helpers: whether a Transform array holds a given Transform, the
 * sum of a Vector3's components, and whether a point lies inside a camera's view.
 */
using ProGrids;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute stops tests from running in parallel across every class, since they share
/// the static Host, Game and PlayerPrefs.
/// </summary>
public class ProGridsTests {
	[Fact]
	public void ContainsFindsOnlyTheTransformsInTheArray () {
		Host.Reset();
		Transform a = new GameObject("a").transform, b = new GameObject("b").transform;
		Assert.True(new[] { a, b }.Contains(b));
		Assert.False(new[] { a }.Contains(b));
	}

	[Fact]
	public void SumAddsTheThreeComponents () {
		Assert.Equal(6, new Vector3(1, 2, 3).Sum());
	}

	[Fact]
	public void InFrustumHoldsWhatTheCameraSees () {
		Host.Reset();
		var cam = new GameObject("cam").AddComponent<Camera>();
		// Placed at z -10 and facing +z by default, the camera sees the origin but not a point
		// behind it, nor one 20 units to the side at that distance.
		cam.transform.position = new Vector3(0, 0, -10);
		Assert.True(cam.InFrustum(Vector3.zero));
		Assert.False(cam.InFrustum(new Vector3(0, 0, -20)));
		Assert.False(cam.InFrustum(new Vector3(20, 0, 0)));
	}
}
