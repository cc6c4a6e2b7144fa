public class TriggerBack : FinishTrigger<TriggerBack> { }
