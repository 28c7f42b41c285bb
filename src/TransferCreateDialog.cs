// SKELETON
public class TransferCreateDialog { }
