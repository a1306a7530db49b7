/*
 * Drives the facility scene, scene 1, through text commands passed to Run, then checks the printed
 * output and the state of named objects and components. Each test begins with Load, which clears
 * the saved settings, applies any given ones and plays the scene, so one test's state never
 * reaches the next. Commands such as enter, exit, click, wait, move, look and send act on objects
 * by name. Their returned text reports sounds, animations, particles, button and label lists,
 * destroyed objects and loaded scenes. Clicks repeat a button's full text, so the two power
 * constants must match the lever's labels exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CinematicEffects;
using Xunit;
using static Game;

public class FacilityTests
{
    /// <summary>
    /// The lever's button text while the power is on; PowerOn is the label it offers once the power
    /// is off.
    /// </summary>
    const string PowerOff = "click Turn off the electricity | CAUTION! | NOT RECOMMENDED TO TURN IT OFF!";
    const string PowerOn = "click Turn on the electricity | RECOMMENDED STATE - ON";

    [Fact]
    public void CosmeticsFollowTheSavedToggle()
    {
        // With no saved AddCosmetics value, both camera effects stay off.
        Load(1);
        Assert.False(Get<Bloom>("Camera").enabled);
        Assert.False(Get<LensAberrations>("Camera").chromaticAberration.enabled);
        // Saving AddCosmetics as 1 before loading turns both effects on from the start.
        Load(1, ("AddCosmetics", 1));
        Assert.True(Get<Bloom>("Camera").enabled);
        Assert.True(Get<LensAberrations>("Camera").chromaticAberration.enabled);
    }

    [Fact]
    public void KeycardPickedUpLandsInTheInventory()
    {
        Load(1);
        PlayerInventory inventory = Get<PlayerInventory>("Player");
        // Entering the pickup's trigger lists its button in brackets, and click must repeat that
        // exact text.
        Assert.Contains("[Pick up Keycard | Security Key Card (ID:1)]", Run("enter SecurityKeycard"));
        string taken = Run("click Pick up Keycard | Security Key Card (ID:1)");
        Assert.Contains("sound SecurityKeycard: Pickup", taken);
        // No button list is printed after the pickup, so the prompt is gone.
        Assert.DoesNotContain("buttons:", taken);
        Assert.True(inventory.hasSecurityKeycard);
        Assert.True(Shown("SecurityKeycardIcon"));
        // The keycard object is destroyed one second after pickup, not at once.
        Assert.Contains("destroyed SecurityKeycard", Run("wait 1"));

        // The corrupted card sets no keycard flag, and the security card's icon stays the only
        // active one.
        Run("enter CorruptedKeycard");
        Run("click Corrupted keycard");
        Assert.False(inventory.hasLabKeycard || inventory.hasAdminKeycard);
        Assert.Single(inventory.UIobjs, icon => icon.activeSelf);
    }

    [Fact]
    public void ItemsTakenAreEquippedOneAtATime()
    {
        Load(1);
        // Equipping slot 1 before owning the pistol shows nothing.
        Run("send Player EquipItem 1");
        Assert.False(Shown("Pistol"));
        Run("enter PistolPickup");
        Run("click Pick up Pistol (ID:4)");
        Run("enter MaskPickup");
        Run("click Pick up Mask (ID:5)");
        Assert.True(Get<PlayerInventory>("Player").hasPistol);
        Assert.True(Shown("PistolIcon") && Shown("MaskIcon"));
        // Slot 1 equips the pistol and slot 2 the mask, and equipping one hides the others, the
        // hand light included.
        Run("send Player EquipItem 1");
        Assert.True(Shown("Pistol"));
        Run("send Player EquipItem 2");
        Assert.True(Shown("Mask"));
        Assert.False(Shown("Pistol") || Shown("HandLight"));
    }

    [Fact]
    public void GateNeedsItsCardThenOpensAndCloses()
    {
        Load(1);
        // Without a card, entering prints the quoted refusal instead of a button.
        Assert.Contains("\"Need Security Key Card (ID:1)\"", Run("enter SecurityGate"));
        Run("exit SecurityGate");
        // The administrative card opens the security gate as well.
        Run("enter AdminKeycard");
        Run("click Pick up Keycard | Administrative Key Card (ID:2)");
        Assert.Contains("[Open Gate]", Run("enter SecurityGate"));
        string opened = Run("click Open Gate");
        Assert.Contains("animation SecurityGate: GateDoor", opened);
        Assert.Contains("sound SecurityGate: GateSound", opened);
        Assert.DoesNotContain("buttons:", opened);
        // Close Gate is clicked only after a two-second wait that follows the opening.
        Run("wait 2");
        Assert.Contains("animation SecurityGate: CloseGate", Run("click Close Gate"));
    }

    [Fact]
    public void SealedGateNeverOpensAndSCP096BreaksOnlyTheLowerGates()
    {
        Load(1);
        // The admin flag is set directly to skip the pickup, and the sealed gate still refuses.
        Get<PlayerInventory>("Player").hasAdminKeycard = true;
        Assert.Contains("\"Gate can't be opened\"", Run("enter SealedGate"));
        Run("exit SealedGate");
        // SCP-096 leaves the sealed gate's door in place but breaks the admin gate's door with a
        // sound, and after that the player gets no button there.
        Run("enter SealedGate SCP-096");
        Assert.True(Shown("SealedGateDoor"));
        Assert.Contains("sound AdminGate: DoorBreak", Run("enter AdminGate SCP-096"));
        Assert.False(Shown("AdminGateDoor"));
        Assert.DoesNotContain("buttons:", Run("enter AdminGate"));
    }

    [Fact]
    public void PowerLeverBlacksOutAndRestoresTheSite()
    {
        Load(1);
        ElectricityLever lever = Get<ElectricityLever>("Lever");
        Run("enter Lever");
        // Turning the power off drops the prompt and blacks out the ambient light, every listed
        // light, the emissive materials and the first screen's tint. It also shows SCP-122 and
        // hides the sparks and the power text.
        Assert.DoesNotContain("buttons:", Run(PowerOff));
        Assert.Equal(Color.black, RenderSettings.ambientLight);
        Assert.All(lever.allLights, light => Assert.False(light.enabled));
        Assert.All(new[] { Scenes.LightMaterial, Scenes.FloorMaterial, Scenes.GateSkins[3] }, m => Assert.Equal(Color.black, m.GetColor("_EmissionColor")));
        Assert.Equal(Color.black, Scenes.ScreenMaterials[0].GetColor("_TintColor"));
        Assert.True(Shown("SCP-122"));
        Assert.False(Shown("Sparks") || Shown("PowerText"));
        // While the power is off, entering the lab gate prints no labels.
        Assert.DoesNotContain("labels:", Run("enter LabGate"));
        Run("exit LabGate");

        // The lever is clicked again only after a two-second wait.
        Run("wait 2");
        Run(PowerOn);
        // Restored ambient light is 0.4 grey, the fourth gate skin glows red and the first
        // screen's tint returns to white.
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), RenderSettings.ambientLight);
        Assert.All(lever.allLights, light => Assert.True(light.enabled));
        Assert.Equal(Color.red, Scenes.GateSkins[3].GetColor("_EmissionColor"));
        Assert.Equal(Color.white, Scenes.ScreenMaterials[0].GetColor("_TintColor"));
        Assert.False(Shown("SCP-122"));
        Assert.True(Shown("Sparks") && Shown("PowerText"));
        Assert.Contains("labels:", Run("enter LabGate"));

        // Materials are assets kept for the run: reloading the facility puts them back powered.
        Run("wait 2");
        // Reloading through the player's LoadLevel 1 after a blackout resets every screen tint to
        // white and the light emission to 0.16 grey with zero alpha.
        Run(PowerOff);
        Run("send Player LoadLevel 1");
        Assert.All(Scenes.ScreenMaterials, m => Assert.Equal(Color.white, m.GetColor("_TintColor")));
        Assert.Equal(new Color(0.16f, 0.16f, 0.16f, 0), Scenes.LightMaterial.GetColor("_EmissionColor"));
    }

    [Fact]
    public void CameraZoneSwitchesItsCamerasForThePlayer()
    {
        Load(1);
        // SCP-096 entering the zone leaves the cameras off, the player turns both on, and leaving
        // turns both off.
        Run("enter CamZone SCP-096");
        Assert.False(Shown("SecurityCam1"));
        Run("enter CamZone");
        Assert.True(Shown("SecurityCam1") && Shown("SecurityCam2"));
        Run("exit CamZone");
        Assert.False(Shown("SecurityCam1") || Shown("SecurityCam2"));
    }

    [Fact]
    public void WhateverEntersBreaksTheDoor()
    {
        Load(1);
        // Whatever enters breaks the door: the active model hides, the broken one shows, and the
        // particles and sound start.
        string broken = Run("enter Door SCP-096");
        Assert.False(Shown("ActiveDoor"));
        Assert.True(Shown("BrokenDoor"));
        Assert.Contains("particles DoorParticles started", broken);
        Assert.Contains("sound DoorParticles: DoorBreak", broken);
        // The door is destroyed two seconds after it breaks: it still exists at 1.9 s and is gone
        // at 2.0 s.
        Assert.DoesNotContain("destroyed Door", Run("wait 1.9"));
        Assert.Contains("destroyed Door", Run("wait 0.1"));
    }

    [Fact]
    public void ContainmentButtonHidesSCP106ForGood()
    {
        Load(1);
        // A zero wait before entering shows that the button is not offered from a distance.
        Assert.DoesNotContain("Contain SCP-106", Run("wait 0"));
        Run("enter Containment");
        string contained = Run("click Contain SCP-106");
        Assert.False(Shown("SCP-106"));
        Assert.Contains("sound Containment: Contain", contained);
        Run("exit Containment");
        // Once SCP-106 is contained, entering again no longer offers the button.
        Assert.DoesNotContain("Contain SCP-106", Run("enter Containment"));
    }

    [Fact]
    public void ObjectivesListShowsAndHides()
    {
        Load(1);
        Run("send Objectives ShowObjs");
        Assert.True(Shown("ObjectiveList"));
        Run("send Objectives HideObjs");
        Assert.False(Shown("ObjectiveList"));
    }

    [Fact]
    public void ThreatNearbyPlaysATenseClipThatFadesAway()
    {
        Load(1);
        // The tense clip is the AudioSource held in the player controller's intenseas field.
        AudioSource tense = Get<PlayerAffectionsController>("Player").intenseas;
        // Placing SCP-106 at (0, 0, 8) starts the clip at full volume.
        Run("move SCP-106 0 0 8");
        Assert.True(tense.isPlaying);
        Assert.Equal(1, tense.volume);
        // Moving it to (30, 0, 30) starts a fade: volume is between 0.4 and 0.6 after 1.5 s and
        // reaches zero by 3.1 s.
        Run("move SCP-106 30 0 30");
        Run("wait 1.5");
        Assert.InRange(tense.volume, 0.4f, 0.6f);
        Run("wait 1.6");
        Assert.Equal(0, tense.volume);
    }

    [Fact]
    public void DeathPocketDimensionAndLevelLoads()
    {
        Load(1);
        // Death shows the red cube and the death screen, hides the HUD and disables the
        // first-person controller.
        Run("send Player Dead");
        Assert.True(Shown("RedCube") && Shown("DeathScreen"));
        Assert.False(Shown("HUD"));
        Assert.False(Get<FirstPersonController>("Player").enabled);
        // Entering the pocket dimension sets the vignette intensity to 2.
        Run("send Player PocketDimension");
        Assert.Equal(2, Get<LensAberrations>("Camera").vignette.intensity);
        // LoadLevel 2 reports no load from here, while LoadLevel 0 loads the menu at once.
        Assert.DoesNotContain("loaded", Run("send Player LoadLevel 2"));
        Assert.Contains("scene 0 loaded", Run("send Player LoadLevel 0"));
    }

    [Fact]
    public void LookingAtSCP092WithinFifteenUnitsSetsItsFlag()
    {
        Load(1);
        scp092 watched = Get<scp092>("SCP-092");
        // Looking toward (0, 0, -12) counts as looking at SCP-092, and looking toward (0, 0, 12)
        // does not.
        Run("look Player 0 0 -12");
        Assert.True(watched.someOneIsLookingAt);
        Run("look Player 0 0 12");
        Assert.False(watched.someOneIsLookingAt);
        Run("look Player 0 0 -12");
        // After the player moves to z = 10, looking toward z = 20 sets the flag again, so the
        // check depends on the player's position as well as the direction.
        Run("move Player 0 0 10");
        Run("look Player 0 0 20");
        Assert.True(watched.someOneIsLookingAt);
    }

    [Fact]
    public void FacilityAmbienceAndSoundsAroundThePlayer()
    {
        Load(1);
        // No 3D sound plays in the first 14.8 s. By 35 s one has played, placed between -29 and 30
        // on x and z.
        string early = Run("wait 14.8");
        Assert.DoesNotContain("sound Sound3D", early);
        string later = Run("wait 20.2");
        Assert.Contains("sound Sound3D", later);
        Vector3 placed = Object("Sound3D").transform.position;
        Assert.InRange(placed.x, -29, 30);
        Assert.InRange(placed.z, -29, 30);
        // The ambience stays silent through 49.9 s in total and has played by 70 s.
        Assert.DoesNotContain("sound Ambience", early + later + Run("wait 14.9"));
        Assert.Contains("sound Ambience", Run("wait 20.1"));
    }

    [Fact]
    public void ExitFadesToBlackAndLoadsTheFinish()
    {
        Load(1);
        // Half a second after the exit is entered, the fade is black and opaque while scene 1 is
        // still current. Scene 2 loads half a second later.
        Run("enter Exit");
        Run("wait 0.5");
        Color fade = Get<Image>("Fade").color;
        Assert.True(fade.r == 0 && fade.a >= 1);
        Assert.Equal(1, EngineHost.Scene);
        Assert.Contains("scene 2 loaded", Run("wait 0.5"));
    }
}
