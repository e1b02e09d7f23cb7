/*
 * Tests the job scripts on the scenes Program builds, through the static engine loop. Scene tests
 * derive from SceneTest, whose constructor empties the scene and PlayerPrefs before each test.
 * They advance whole 0.1 s frames, so the frame counts in their asserts encode the scripts'
 * timings. The quaternion tests call QuaternionExtension directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so tests run one at a time, each on a new device and the
// example's scene for its job.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
    }

    protected static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.PlayFrame(0.1f);
        }
    }
}

public class EndDistanceTests : SceneTest
{
    [Fact]
    public void FirstDistanceIsANewBestAndThePanelGoesEightSecondsAfterTheAnimation()
    {
        var (panel, newBest, texts) = Program.BuildDistance();
        panel.Config(120.4f);

        Assert.True(newBest.activeSelf);
        Assert.All(texts, text => Assert.Equal("120 m", text.text));
        Assert.Equal(120.4f, PlayerPrefs.GetFloat("distance_", 0f));
        // 1 s delay, a frame for the animator's zero delay, 0.5 s of DistanceAnim, then 8 s.
        Play(95);
        // 95 frames reach 9.5 s, one short of the 9.6 s total, so the panel still exists; the 96th
        // frame destroys it.
        Assert.True(panel != null);
        Play(1);
        Assert.True(panel == null);
    }

    [Theory]
    [InlineData(80f)]
    [InlineData(120f)]
    public void LowerOrTiedDistanceIsNotANewBest(float distance)
    {
        PlayerPrefs.SetFloat("distance_", 120f);
        var (panel, newBest, texts) = Program.BuildDistance();
        // NewBest is shown first so the assert proves Config hides it, rather than that it merely
        // stayed hidden.
        newBest.SetActive(true);
        panel.Config(distance);

        Assert.False(newBest.activeSelf);
        Assert.All(texts, text => Assert.Equal(distance + " m", text.text));
        Assert.Equal(120f, PlayerPrefs.GetFloat("distance_", 0f));
    }
}

public class ParallaxTests : SceneTest
{
    [Fact]
    public void LayerFollowsTheCameraAtItsSpeedAndMovesTheFarBatchAhead()
    {
        var (camera, parallax) = Program.BuildParallax(0.5f, 1f);
        float[] BatchesAfterCameraAt(float y)
        {
            camera.position = new Vector3(0f, y, 0f);
            Play(1);
            // The layer's children are sorted by world y, so the order of batches in the pool does
            // not matter.
            return parallax.transform.Cast<Transform>().Select(t => t.position.y).OrderBy(v => v).ToArray();
        }

        Assert.Equal(new[] { -8f, 0f, 10f }, BatchesAfterCameraAt(0f));
        // The layer sits at 6 × 0.5 = 3, and every batch has moved with it by 3.
        Assert.Equal(new[] { -5f, 3f, 13f }, BatchesAfterCameraAt(6f));
        Assert.Equal(3f, parallax.transform.position.y);
        // A plain shift by 3 would give -2, 6, 16; instead the lowest batch has gone to 26, above
        // the others.
        Assert.Equal(new[] { 6f, 16f, 26f }, BatchesAfterCameraAt(12f));
        Assert.Equal(new[] { -5f, 3f, 13f }, BatchesAfterCameraAt(6f));
        // With the layer now at -6, a plain shift by -9 would give -14, -6, 4; instead the top
        // batch has gone to -22, below the others.
        Assert.Equal(new[] { -22f, -14f, -6f }, BatchesAfterCameraAt(-12f));
    }
}

public class ScaleDownCTests : SceneTest
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShrinksToOneWhileFadingInThenTurnsOnTheEffectUnlessFish(bool isFish)
    {
        ScaleDownC scaleDown = Program.BuildScaleDown(2f, 1f, 0.5f, isFish);
        Image image = scaleDown.GetComponent<Image>();

        Play(5);
        Assert.Equal(0.25f, image.color.a, 3);
        Assert.False(scaleDown.VFX.activeSelf);
        Play(20);
        Assert.InRange(scaleDown.transform.localScale.x, 0.89f, 1f);
        // At the end, alpha is (2 - scale) × 0.5, so a scale of exactly 1 gives 0.5.
        Assert.Equal((2f - scaleDown.transform.localScale.x) * 0.5f, image.color.a, 3);
        Assert.Equal(!isFish, scaleDown.VFX.activeSelf);
    }
}

public class SimpleArtTests : SceneTest
{
    [Fact]
    public void NewPlayerGetsAGroupByWeightThatIsSavedAndKept()
    {
        string first = SimpleArtAB.Instance.GetCurrentGroup().name;
        Assert.Equal(first, PlayerPrefs.GetString("simple_art", null));
        // Reset destroys the scene but keeps PlayerPrefs, so the group saved under simple_art is
        // read back.
        EngineLoop.Reset();
        Assert.Equal(first, SimpleArtAB.Instance.GetCurrentGroup().name);

        // Equal weights: over many new players both groups come up.
        var groups = Enumerable.Range(0, 100).Select(i =>
        {
            PlayerPrefs.DeleteAll();
            return SimpleArtAB.Instance.GetCurrentGroup().name;
        });
        Assert.Equal(new[] { "A", "B" }, groups.Distinct().OrderBy(g => g));
    }

    [Theory]
    [InlineData("A")]
    [InlineData("B")]
    public void GroupBHidesAndSwapsSpritesAndColoursAndGroupAChangesNothing(string group)
    {
        PlayerPrefs.SetString("simple_art", group);
        GameObject[] scene = Program.BuildSimpleArt();
        // An Image takes priority over a SpriteRenderer beside it.
        SpriteRenderer behindImage = scene[1].AddComponent<SpriteRenderer>();

        Play(1);

        bool b = group == "B";
        Assert.Equal(!b, scene[0].activeSelf);
        Assert.Equal(b ? "simple" : "full", scene[1].GetComponent<Image>().sprite.name);
        // Only the Image's sprite is swapped; the SpriteRenderer beside it keeps its null sprite.
        Assert.Null(behindImage.sprite);
        Assert.Equal(b ? "simple" : "full", scene[2].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(b ? 0.5f : 1f, scene[4].GetComponent<Image>().color.r);
    }
}

public class QuaternionExtensionTests
{
    private static void Near(Quaternion expected, Quaternion actual)
    {
        Assert.Equal(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { actual.x, actual.y, actual.z, actual.w }, (a, e) => System.Math.Abs(a - e) < 1e-5f);
    }

    [Fact]
    public void LerpTheShortWayFlipsP()
    {
        Quaternion flipped = new Quaternion(0f, 0f, 0f, -1f);
        // Identity and (0, 0, 0, -1) are the same rotation. The short way flips p, so both ends
        // match and halfway is (0, 0, 0, -1). The long way averages w = 1 and -1 to 0.
        Near(flipped, QuaternionExtension.Lerp(Quaternion.identity, flipped, 0.5f, true));
        Near(new Quaternion(0f, 0f, 0f, 0f), QuaternionExtension.Lerp(Quaternion.identity, flipped, 0.5f, false));
    }

    [Fact]
    public void SlerpHalfwayToNinetyDegreesIsFortyFiveAndOfARotationWithItselfIsThatRotation()
    {
        Quaternion ninety = new Quaternion(0f, 0f, 0.7071068f, 0.7071068f);
        // Halfway to 90° about z is 45°, whose components are sin 22.5° = 0.3826834 and cos 22.5°
        // = 0.9238795.
        Near(new Quaternion(0f, 0f, 0.3826834f, 0.9238795f), QuaternionExtension.Slerp(Quaternion.identity, ninety, 0.5f, true));
        foreach (Quaternion q in new[] { Quaternion.identity, ninety })
        {
            foreach (float t in new[] { 0f, 0.5f, 1f })
            {
                // With p equal to q the dot is 1 and the angle is 0, and Slerp must still return q
                // for every t.
                Near(q, QuaternionExtension.Slerp(q, q, t, true));
            }
        }
    }
}
