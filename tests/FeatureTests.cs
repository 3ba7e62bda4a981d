/*
 * Checks feature objects that start and stop their controllers. Each feature is raw memory with
 * its controller pointer at +20. Its status follows the controller: Off and then On once the
 * controller's ready state is 1, and Unavailable when that state was never set. A connection
 * feature hands its SSID at +28 to the controller as it turns on, and the feature manager finds a
 * group by its provider through nested pointer lists.
 */
using Xunit;

public unsafe class FeatureTests
{
	private static byte* Feature(int size, void* controller)
	{
		byte* feature = (byte*)Module1.OperatorNew((uint)size);
		*(int*)(feature + 20) = (int)controller;
		return feature;
	}

	[Fact]
	public void TurningAnAdapterFeatureOnStartsItsReadyController()
	{
		AdapterController* controller = (AdapterController*)Module1.OperatorNew(80u);
		Module1.AdapterControllerSetReadyState(controller, (DeviceReadyState)1);
		AdapterFeature* feature = (AdapterFeature*)Feature(44, controller);
		Assert.Equal(global::Feature.Status.Off, Module1.AdapterFeatureGetStatus(feature));
		Module1.AdapterFeatureTurnOn(feature);
		Assert.Equal(global::Feature.Status.On, Module1.AdapterFeatureGetStatus(feature));
		Module1.AdapterFeatureTurnOff(feature);
		Assert.Equal(global::Feature.Status.Off, Module1.AdapterFeatureGetStatus(feature));
	}

	[Fact]
	public void AControllerThatIsNotReadyStaysUnavailable()
	{
		ProfileController* controller = (ProfileController*)Module1.OperatorNew(172u);
		ProfileFeature* feature = (ProfileFeature*)Feature(76, controller);
		Module1.ProfileFeatureTurnOn(feature);
		Assert.Equal(global::Feature.Status.Unavailable, Module1.ProfileFeatureGetStatus(feature));
	}

	[Fact]
	public void DifferingSettingsAreAppliedBeforeTheStart()
	{
		ConnectionController* controller = (ConnectionController*)Module1.OperatorNew(104u);
		Module1.ConnectionControllerSetReadyState(controller, (DeviceReadyState)1);
		byte* feature = Feature(68, controller);
		fixed (char* ssid = "home") Module1.StringAssign((NativeString*)(feature + 28), ssid);
		Module1.ConnectionFeatureTurnOn((ConnectionFeature*)feature);
		// After TurnOn the controller holds "home" in its text at +60 and reports itself running.
		Assert.Equal("home", new string(Module1.StringText((SimpleString*)((byte*)controller + 60))));
		Assert.Equal(1, Module1.ConnectionControllerIsRunning(controller));
	}

	[Fact]
	public void LookUpFindsANestedGroupByItsProviderAndNoneForAnother()
	{
		byte* root = (byte*)Module1.OperatorNew(48u), inner = (byte*)Module1.OperatorNew(48u), leaf = Feature(24, Module1.OperatorNew(12u));
		*(int*)root = *(int*)inner = Module1.FeatureGroupClass;
		*(int*)(leaf) = 2;
		*(int*)(inner + 40) = (int)Module1.OperatorNew(8u);
		// Root's list at +12 holds the leaf first and then the nested group.
		Module1.PtrListAddTail((PtrList*)(root + 12), leaf);
		Module1.PtrListAddTail((PtrList*)(root + 12), inner);
		FeatureManager* manager = (FeatureManager*)Module1.OperatorNew(32u);
		*(int*)((byte*)manager + 20) = (int)root;
		*(int*)((byte*)manager + 28) = 3;
		// The match is found one level down, inside root's list.
		Assert.Equal((int)inner, (int)Module1.FeatureManagerFindFeature(manager, (GroupProvider*)*(int*)(inner + 40)));
		// A provider that no group holds yields null.
		Assert.True(Module1.FeatureManagerFindFeature(manager, (GroupProvider*)Module1.OperatorNew(8u)) == null);
	}
}
