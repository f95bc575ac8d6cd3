/// <summary>
/// Bag item with no members beyond what BagHandle gives it.
/// </summary>
public class BagMaterial : BagHandle
{ 
    
    
}
