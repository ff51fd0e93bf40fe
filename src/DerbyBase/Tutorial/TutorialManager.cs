/*
 * Drives a linear tutorial whose progress is stored in PlayerPrefs. AwakeManager creates one
 * instance of each concrete TutorialStep type in the assembly and orders the steps by the lines of
 * tutorial.txt, which also supply their messages. When no step is active, Update takes the step at
 * the saved index and enters it once that step is in context. A step finishes by calling
 * GoToNextStep, which advances and saves the index. The remaining methods help steps show message
 * boxes in the tutorial window and place pointers on UI elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlvoLor.Core;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using DerbyBase.Gameplay.GameModes.Tutorial;
using DerbyBase.Tutorial.Steps;
using UnityEngine;
using UnityEngine.UI;

namespace DerbyBase.Tutorial
{
    public class TutorialManager : Manager<TutorialManager>
    {
        private const string StepKey = "TutorialStep";
        private const string StoppedKey = "TutorialStopped";

        public Sprite YesButtonSprite;
        public Window Window;
        public TutorialPointer PointerPrefab;

        private readonly List<TutorialStep> steps = new List<TutorialStep>();
        private readonly Dictionary<string, TutorialMessage> messages = new Dictionary<string, TutorialMessage>();
        private TutorialStep currentStep;
        /// <summary>
        /// This is the index of step MM_F2S1 in the flow, or -1 if no step has that id.
        /// </summary>
        private int practiceStep;

        public static bool IsTutorialInProgress
        {
            // Only the practice's round end is the tutorial's.
            get { return Instance != null && !IsStopped && StepIndex > 0 && StepIndex < Instance.steps.Count && TutorialGameMode.Instance != null; }
        }

        private static bool IsStopped
        {
            get { return PlayerPrefs.GetInt(StoppedKey, 0) == 1; }
        }

        private static int StepIndex
        {
            get { return PlayerPrefs.GetInt(StepKey, 0); }
        }

        protected override void AwakeManager()
        {
            base.AwakeManager();
            // Steps are created through their parameterless constructors. If two types share an
            // Id, only the last one found is kept.
            Dictionary<string, TutorialStep> stepsById = new Dictionary<string, TutorialStep>();
            foreach (Type type in GetType().Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(TutorialStep)) && !type.IsAbstract)
                {
                    TutorialStep step = (TutorialStep)Activator.CreateInstance(type);
                    stepsById[step.Id] = step;
                }
            }

            // The messages file lists the steps in their flow order.
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "tutorial.txt")))
            {
                // Each line is id|message, so a line without a | makes fields[1] throw. An id with
                // no step type still gets a message but no place in the flow. A repeated id
                // overwrites its message and adds the same step again.
                string[] fields = line.Split('|');
                TutorialStep step;
                messages[fields[0]] = new TutorialMessage(fields[1]);
                if (stepsById.TryGetValue(fields[0], out step))
                {
                    steps.Add(step);
                }
            }
            // FindIndex gives -1 if no step has this id.
            practiceStep = steps.FindIndex(step => step.Id == "MM_F2S1");
        }

        protected virtual void Update()
        {
            // Update does nothing while the tutorial is stopped, while a step is running, or after
            // the last step. currentStep is set only here, and GoToNextStep and StopTutorial clear
            // it.
            if (IsStopped || currentStep != null || StepIndex >= steps.Count)
            {
                return;
            }

            // The steps between PM_1 and MM_F3S1 need the practice PM_1 starts: without one, as after a start, the tutorial goes on from MM_F2S1.
            if (StepIndex > practiceStep + 1 && StepIndex < steps.Count - 1 && TutorialGameMode.Instance == null)
            {
                // For example, with MM_F2S1 at index 4 and 10 steps, a saved index of 6, 7 or 8
                // with no tutorial game mode drops back to 4; indices 5 and 9 stay as they are.
                PlayerPrefs.SetInt(StepKey, practiceStep);
            }

            // A step that is out of context is tried again on every frame until its context comes.
            if (!steps[StepIndex].IsInContext())
            {
                return;
            }

            currentStep = steps[StepIndex];
            // The step stays current until it calls GoToNextStep, so OnEnteredContext runs once
            // for each time the step is entered.
            currentStep.OnEnteredContext();
        }

        public static void StopTutorial()
        {
            // The flag is saved at once and IsStopped is read on every Update, so the tutorial
            // stays off in later sessions. Instance must exist for the rest of this method.
            PlayerPrefs.SetInt(StoppedKey, 1);
            PlayerPrefs.Save();
            Instance.CloseMessage();
            Instance.currentStep = null;
        }

        public void GoToNextStep(TutorialStep step)
        {
            // A call from a step that is not current, such as a repeated call, is ignored, so each
            // step advances the index only once.
            if (step != currentStep)
            {
                return;
            }

            currentStep = null;
            // A later Update picks up the next step.
            PlayerPrefs.SetInt(StepKey, StepIndex + 1);
            PlayerPrefs.Save();
            if (step.MessageBox != null)
            {
                step.MessageBox.Close();
            }
        }

        public MessageBox ShowMessageBox(string text)
        {
            MessageBox messageBox = Window.ActivateMenu<MessageBox>();
            messageBox.SetTitle("Tutorial");
            messageBox.MessageText.text = text;
            return messageBox;
        }

        public void CloseMessage()
        {
            if (currentStep != null && currentStep.MessageBox != null)
            {
                currentStep.MessageBox.Close();
            }
        }

        public TutorialMessage GetTutorialMessage(string stepId)
        {
            // An id that is not in tutorial.txt throws KeyNotFoundException.
            return messages[stepId];
        }

        public TutorialPointer PointToObject(RectTransform target, RectTransform messageRoot)
        {
            // The pointer is parented under the message root, not under the target, and PointTo
            // only labels it with the target's name.
            TutorialPointer pointer = Instantiate(PointerPrefab);
            pointer.transform.SetParent(messageRoot, false);
            pointer.PointTo(target);
            return pointer;
        }

        public TutorialPointer[] PointToObjects(RectTransform[] targets, RectTransform messageRoot)
        {
            return Array.ConvertAll(targets, target => PointToObject(target, messageRoot));
        }

        public TutorialPointer PointToButton(Button button, RectTransform messageRoot, bool exclusive = false, Action onClicked = null)
        {
            TutorialPointer pointer = PointToObject(button.GetComponent<RectTransform>(), messageRoot);
            // With exclusive set, a click on the button goes through the tutorial first; see
            // TutorialPointer.Intercept.
            if (exclusive)
            {
                pointer.Intercept(button, onClicked);
            }
            return pointer;
        }

        public void PointToButtons(Button[] buttons, RectTransform messageRoot)
        {
            foreach (Button button in buttons)
            {
                PointToButton(button, messageRoot);
            }
        }
    }
}
