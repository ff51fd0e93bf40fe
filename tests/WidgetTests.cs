/*
 * Drives UI widgets through the game test harness. Console commands go through Run, which returns
 * text describing the screen, and simulated time passes through wait or Host.Wait. Some tests also
 * set scene objects directly. A test that needs VR or a match calls EnterVr or StartOfflineMatch
 * before its checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlvoLor.VR.Wrappers;
using Derby.UI;
using Derby.UI.Components;
using Example;
using UnityEngine;
using Xunit;

namespace Derby.Tests
{
    public class WidgetTests : GameTest
    {
        [Fact]
        public void ConsoleShowsAVrMessageThatClosesItself()
        {
            // With one argument no FaceWindow appears; the next call passes a title and a quoted
            // message that contains a space.
            Assert.DoesNotContain("FaceWindow", Run("showvrmessage Lonely"));
            string screen = Run("showvrmessage Hello \"Two words\"");
            Assert.Contains("window FaceWindow(Clone): VrMessageBox", screen);
            Assert.Contains("TitleText: Hello", screen);
            Assert.Contains("MessageText: Two words", screen);
            // After 3.1 seconds of simulated time the message box has closed itself.
            Assert.DoesNotContain("FaceWindow", Run("wait 3.1"));
        }

        [Fact]
        public void WindowTestOpensAResultWindowOnlyInAMatch()
        {
            // Outside a match, windowtest opens no result menu.
            Assert.DoesNotContain("VrResultMenu", Run("windowtest"));
            StartOfflineMatch();
            Assert.Contains("window DashboardWindow(Clone): VrResultMenu", Run("windowtest"));
        }

        [Fact]
        public void GazeFillsTheOverlayThenClicksButNotWhenOff()
        {
            EnterVr();
            GvrViewer viewer = GvrWrapper.Instance.Viewer;
            viewer.GazeTarget = GameObject.FindObjectOfType<Derby.UI.Menus.VR.VrGarageMenu>().CarSelectionPanel.Carousel.NextButton.gameObject;
            // After 0.75 seconds of gazing, the overlay must show a fill between 10% and 99% (the
            // regex is one digit from 1 to 9, then any digit), so the button has not yet clicked.
            Assert.Matches(@"\[NextButton\] [1-9]\d%", Run("wait 0.75"));
            viewer.GazeTarget = null;
            Assert.Contains("showroom car: Blue Thunder(Clone)", Run("gaze NextButton"));
            // The log is captured so the gaze on the disabled button can be shown to add nothing
            // to it.
            string log = Log.ToString();
            Assert.Contains("[SelectCarButton] (off)", Run("gaze SelectCarButton"));
            Assert.Equal(log, Log.ToString());
        }

        [Fact]
        public void MenuCameraPlaysAnotherClipNearTheEndOfEachClip()
        {
            MenuCameraAnimator animator = GameObject.FindObjectOfType<MenuCameraAnimator>();
            Assert.True(animator.Animation.isPlaying);
            string first = animator.CurrentAnimationClip.name;
            // Waiting 96% of the clip length is enough for the animator to move to a different
            // clip.
            Host.Wait(animator.CurrentAnimationClip.length * 0.96f);
            Assert.NotEqual(first, animator.CurrentAnimationClip.name);
            // With only one clip left, the next clip is the same one, so the test checks that it
            // restarted: it is playing and its normalized time is near zero.
            animator.AnimationClips = new List<AnimationClip> { animator.CurrentAnimationClip };
            animator.PlayRandomClip(false);
            Host.Wait(animator.CurrentAnimationClip.length * 0.96f);
            Assert.True(animator.Animation.isPlaying);
            Assert.InRange(animator.Animation[animator.CurrentAnimationClip.name].normalizedTime, 0, 0.1f);
        }

        [Fact]
        public void PromoImageShowsTheDownloadedTextureAndSurvivesAFailure()
        {
            EnterVr();
            PromoImageBoard board = GameObject.FindObjectOfType<PromoImageBoard>();
            string path = Path.Combine(Path.GetTempPath(), "promo.png");
            // The file is 33 bytes; the bytes after the copied header stay zero.
            byte[] png = new byte[33];
            new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32 }.CopyTo(png, 0);
            File.WriteAllBytes(path, png);
            board.SetTextureAsync(new Uri(path).AbsoluteUri);
            Assert.Contains("Image: texture 64x32", Run("wait 0.1"));
            // A download from a missing file leaves no texture on screen.
            board.SetTextureAsync(new Uri(path + ".missing").AbsoluteUri);
            Assert.DoesNotContain("texture", Run("wait 0.1"));
        }
    }
}
