/*
 * Runs queued worker actions one at a time on the thread that calls StartWorker, which loops in
 * SchedulerLoop until StopScheduler sets the stop flag. RequestActionExecute feeds the shared
 * ActionsQueue singleton, and each action's result or exception is reported through
 * ActionCompletedEvent or ActionErrorEvent, with the action itself as sender. The executing action
 * is kept so that progress callbacks can be routed to it. After a stop, ReleaseRemainingActions
 * force-completes whatever is left in the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Events;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Resources;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.WorkerActions;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
   internal class Worker : IDisposable
   {
      private const string ProgressBarLabelKey = "ProgressBar";

      private ActionsQueue _actionsQueue;
      /// <summary>
      /// Volatile so that the loop sees a write made by StopScheduler from another thread.
      /// </summary>
      private volatile bool _shouldStop;
      /// <summary>
      /// Set when an action is dequeued and never cleared, so progress updates still reach the last
      /// executed action after it has finished.
      /// </summary>
      private WorkerActionBase _currentAction;
      private readonly CultureInfo _currentUiCulture;

      internal Worker()
      {
         this._actionsQueue = ActionsQueue.Instance;
         this._currentUiCulture = SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture;
      }

      internal event EventHandler ActionCompletedEvent;
      internal event EventHandler ActionErrorEvent;

      /// <summary>
      /// Called by CLI to update the progress bar
      /// </summary>
      /// <param name="mode">Progress mode.</param>
      /// <param name="percentvalue">Progress value in percent.</param>
      /// <param name="labelId">Id of the localized label, negative for none.</param>
      public void OnUpdateProgressBar(int mode, int percentvalue, int labelId)
      {
         if (_currentAction != null)
         {
            string label = string.Empty;
            // A negative id means no label, and an empty string is passed instead. For example, id
            // 3 reads the resource key "ProgressBar3" in the application culture.
            if (labelId >= 0)
            {
               // build the resource key from the label id to get the localized message.
               label = LocalizationResources.ResourceManager.GetString(ProgressBarLabelKey + labelId, this._currentUiCulture);
            }
            this._currentAction.UpdateProgressChanged(mode, percentvalue, label);
         }
      }
      public void Dispose()
      {
         this._actionsQueue.Dispose();
         // Nulling the queue makes later RequestActionExecute calls force-complete their action
         // instead of queuing it.
         this._actionsQueue = null;

         GC.SuppressFinalize(this);
      }

      internal void RequestActionExecute(WorkerActionBase action)
      {
         // Once a stop is requested, only an EmptyAction is still queued. Any other action, or any
         // action after Dispose, is force-completed so its caller is not left waiting.
         if (this._actionsQueue != null && (!this._shouldStop || action is EmptyAction))
         {
            this._actionsQueue.QueueAction(action);
         }
         else
         {
            if (action != null)
            {
               action.ForceCompleteCall();
            }
         }
      }

      internal void StartWorker()
      {
         // Resetting the flag lets a stopped worker be started again. The call does not return
         // until StopScheduler is called.
         this._shouldStop = false;
         this.SchedulerLoop();
      }

      internal void StopScheduler()
      {
         this._shouldStop = true;
      }

      private void SchedulerLoop()
      {
         while (!this._shouldStop)
         {
            WorkerActionBase workerAction = this._actionsQueue.DequeueAction();
            if (workerAction != null)
            {
               this._currentAction = workerAction;

               try
               {
                  ActionResult result = workerAction.Execute();

                  ActionCompletedEventArgs actionCompletedEventArgs = new ActionCompletedEventArgs(workerAction.State, result);
                  // Messages are written as one info entry, one line per message, and only for
                  // actions with IsLogged set.
                  if (workerAction.IsLogged && result.ExecutionMessages.Any())
                  {
                     var builder = new StringBuilder();
                     foreach (var executionMessage in result.ExecutionMessages)
                     {
                        builder.AppendLine(executionMessage.Message);
                     }
                     this.LogInfo(builder.ToString());
                  }

                  if (this.ActionCompletedEvent != null)
                  {
                     this.ActionCompletedEvent(workerAction, actionCompletedEventArgs);
                  }
               }
               catch (Exception ex)
               {
                  // Catching here keeps one failing action from ending the loop. The failure is
                  // logged and then reported through ActionErrorEvent.
                  this.LogError("SchedulerLoop failure : {0}\n{1}", ex.Message, ex.StackTrace);

                  ActionErrorEventArgs actionErrorCompletedEventArgs = new ActionErrorEventArgs(workerAction.State, ex);
                  if (this.ActionErrorEvent != null)
                  {
                     this.ActionErrorEvent(workerAction, actionErrorCompletedEventArgs);
                  }
               }
            }
         }
      }

      public int ReleaseRemainingActions()
      {
         // The count is taken before draining and returned as the number of cancelled actions.
         var numberOfActions = this._actionsQueue.Count();

         while (this._actionsQueue.Count() > 0)
         {
            var currentAction = this._actionsQueue.DequeueAction();
            this.LogDebug("Action canceled : {0}", currentAction.GetType());
            currentAction.ForceCompleteCall();  // Complete the IAsyncResult to avoid deadlock in generator client.
         }

         return numberOfActions;
      }
   }
}
