using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser0
  //
  public class GInputInterfaceUser0 : GInputInterfaceBase, GInputInterface{
  }
}
