/*
 * Checks five small visual components by adding them to new objects, stepping FrameLoop one frame
 * at a time and reading what they write: animator bools, fog settings, a material colour, particle
 * speed and child activation.
 */
using UnityEngine;
using Xunit;

public class EffectTests : EngineTest
{
	[Fact]
	public void ArtifactCtrlKeysSetTheChildAnimatorBools()
	{
		GameObject go = NewObject("artifact", typeof(ArtifactCtrl));
		Animator animator = NewObject("model", typeof(Animator)).GetComponent<Animator>();
		animator.transform.SetParent(go.transform);
		// This first frame lets ArtifactCtrl start and find the animator already parented under
		// it, before any key is pressed.
		FrameLoop.Frame();
		Input.PressKey(KeyCode.A);
		FrameLoop.Frame();
		Assert.True(animator.GetBool("IsAttack"));
		Input.PressKey(KeyCode.S);
		FrameLoop.Frame();
		Assert.True(animator.GetBool("IsSkill"));
		Input.PressKey(KeyCode.I);
		FrameLoop.Frame();
		Assert.False(animator.GetBool("IsAttack"));
		Assert.False(animator.GetBool("IsSkill"));
	}

	[Fact]
	public void FogAnimationWritesItsFieldsAtStartAndOnChange()
	{
		GameObject go = new GameObject("fog");
		FogAnimation fog = go.AddComponent<FogAnimation>();
		fog.fogOpen = true;
		fog.fogStartDistance = 5f;
		fog.fogMode = FogMode.Exponential;
		// Fields set before this frame reach RenderSettings at start; later changes are picked up
		// on the next frame with no extra call.
		FrameLoop.Frame();
		Assert.True(RenderSettings.fog);
		Assert.Equal(5f, RenderSettings.fogStartDistance);
		Assert.Equal(FogMode.Exponential, RenderSettings.fogMode);
		fog.endDistance = 40f;
		fog.fogColor = Color.red;
		FrameLoop.Frame();
		Assert.Equal(40f, RenderSettings.fogEndDistance);
		Assert.Equal(Color.red, RenderSettings.fogColor);
	}

	[Fact]
	public void MatColorAnimTintsTheDefaultColourProperty()
	{
		MatColorAnim anim = new GameObject("tint").AddComponent<MatColorAnim>();
		anim.mMat = new Material();
		anim.matColor = Color.red;
		FrameLoop.Frame();
		// colorName was never set, so it falls back to _Color, and the tint goes to that property.
		Assert.Equal("_Color", anim.colorName);
		Assert.Equal(Color.red, anim.mMat.GetColor("_Color"));
	}

	[Fact]
	public void ParticleSpeedSetsItsOwnAndChildSystems()
	{
		GameObject go = NewObject("fx", typeof(ParticleSystem), typeof(ParticleSpeed));
		ParticleSystem child = NewObject("spark", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		child.transform.SetParent(go.transform);
		// Speed 0.5 reaches both the object's own system and the child attached before this frame.
		FrameLoop.Frame();
		Assert.Equal(0.5f, go.GetComponent<ParticleSystem>().playbackSpeed);
		Assert.Equal(0.5f, child.playbackSpeed);
	}

	[Fact]
	public void EffectDelayActiveShowsTheFirstChildsChildrenOneFrameLater()
	{
		GameObject go = new GameObject("effect");
		// The effect is built inactive so that activating it after the component is added is what
		// starts the delay.
		go.SetActive(false);
		GameObject holder = new GameObject("holder"), a = new GameObject("a"), b = new GameObject("b");
		holder.transform.SetParent(go.transform);
		a.transform.SetParent(holder.transform);
		b.transform.SetParent(holder.transform);
		go.AddComponent<EffectDelayActive>();
		go.SetActive(true);
		// Right after activation the first child's children stay off; one frame later both are on.
		Assert.False(a.activeSelf);
		Assert.False(b.activeSelf);
		FrameLoop.Frame();
		Assert.True(a.activeSelf);
		Assert.True(b.activeSelf);
	}
}
