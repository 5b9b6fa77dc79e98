using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser9
  //
  public class GInputInterfaceUser9 : GInputInterfaceBase, GInputInterface
  {
  }
}
