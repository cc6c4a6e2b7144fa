public class TriggerFront : FinishTrigger<TriggerFront> { }
